/*
 * Plays a CG scene from a per-player CSV, where each row's first cell drives one step. Ordinary
 * text is shown, an empty cell cross-fades to the next image, and END leaves the scene. A left
 * click advances the text, or only reopens the window if it is hidden; a right click toggles the
 * window. Leaving goes to the home scene after a game clear, resetting that flag, and otherwise to
 * the gallery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CGSceneControl : MonoBehaviour {
    public GameObject[] Images;
    public GameObject TextWindow;
    public GameObject Text;
    public int playerId;
    /// <summary>
    /// Whether the text window is shown; while it is hidden, a left click only shows it again
    /// without advancing.
    /// </summary>
    private bool isEnabled;

    private TextAsset csvFile; // CSVファイル
    private List<string[]> csvDatas = new List<string[]>(); // CSVの中身を入れるリスト

    /// <summary>
    /// Index of the next CSV row to read.
    /// </summary>
    private int curIndex;
    /// <summary>
    /// Index into Images of the image currently shown.
    /// </summary>
    private int curCG;

    void Start() {
        isEnabled = true;
        SetCsvData();
        StartCoroutine(BrowseControl());
        // The first row is processed at once, so the scene opens on its first line or fade without
        // a click.
        StartCoroutine(NextPage());
    }

    private IEnumerator BrowseControl() {
        while (true) {
            // Each press is read once, so a held button shows one line or toggles the window once.
            bool isLeftClick = Input.GetMouseButtonDown(0);
            bool isRightClick = Input.GetMouseButtonDown(1);
            if (isLeftClick) {
                if (!isEnabled) {
                    isEnabled = !isEnabled;
                    TextWindow.SetActive(isEnabled);
                } else {
                    // The loop waits for the whole page, including any cross-fade, so clicks made
                    // during a fade are not seen.
                    yield return StartCoroutine(NextPage());
                }
                // A short pause before the next press is read.
                yield return new WaitForSeconds(0.1f);
            } else if (isRightClick) {
                isEnabled = !isEnabled;
                TextWindow.SetActive(isEnabled);
                yield return new WaitForSeconds(0.1f);
            }
            yield return null;
        }
    }

    private IEnumerator NextPage(){
        string text = GetNextText();
        if (text == "END") {
            yield return StartCoroutine(EndCGScene());
        } else if (text == ""){
            yield return StartCoroutine(ChangeCG());
        } else {
            Text.GetComponent<Text>().text = text;
        }
        yield return null;
    }

    // CSVデータの取得
    private void SetCsvData(){
    csvFile = Resources.Load("CSV/player_" + playerId.ToString()) as TextAsset; // ResourcesフォルダのCSV内にあるプレイヤー別のCSVを格納
    System.IO.StringReader reader = new System.IO.StringReader (csvFile.text); // TextAssetをReaderに変換

    // 末尾まで繰り返す
    while (reader.Peek () != -1) {
        string line = reader.ReadLine (); // 一行ずつ読み込み
        // Each line becomes one row. A line with no comma gives a one-cell row, and an empty line
        // gives a row holding "", which triggers an image change.
        csvDatas.Add (line.Split (',')); // , 区切りでリストに追加
        }
    }

    private String GetNextText(){
        // Only the first cell of each row is used. Rows must reach END before the list runs out,
        // since indexing past the last row throws.
        string curText = csvDatas[curIndex][0];
        curIndex ++;
        return curText;
    }

    private IEnumerator ChangeCG() {
        //次の画像を表示
        Images[curCG + 1].SetActive(true);
        Image imageA = Images[curCG].GetComponent<Image>();
        Image imageB = Images[curCG + 1].GetComponent<Image>();

        // Alpha falls from 255 by 5 each frame, so the cross-fade lasts 52 frames and ends with
        // the old image at 0 and the new one at 1.
        float alfa = 255.0f;
        while (alfa >= 0){
            imageA.color = new Color(1, 1, 1, alfa / 255);
            imageB.color = new Color(1, 1, 1, (255.0f - alfa) / 255);
            alfa -= 5.0f;
            yield return null;
        }

        //現在の画像を削除
        Images[curCG].SetActive(false);
        curCG ++;
    }

    private IEnumerator EndCGScene() {
        string sceneName = "GalleryScene";
        if (GlobalMethod.global.gameClearFlg) {
            sceneName = "GameHomeScene";
            GlobalMethod.global.gameClearFlg = false;
        }
        GameObject canvas = GameObject.Find("BrowseCanvas");
        yield return GlobalMethod.global.MoveToNextScene(5, canvas.transform, sceneName);
    }
}
