/*
 * Runs the splash screen: fade in, hold for two seconds, fade out, then load the title scene. Both
 * fades attach overlays to this object's parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashControl : MonoBehaviour {

    public GameObject BrackOutImageObject;
    private const float FEED_SPEED = 5.0f;
    private const float WAIT_TIME = 2; // フェード処理始まるまでの時間（秒）
    private const string NEXT_SCENE_NAME = "TitleScene"; // 次の画面の名前


    // 画面が稼働したら呼ばれるメソッド
    void Start() {
        StartCoroutine(SplashCoroutine());
    }

    // フィエードイン開始からフェードアウト終了までを状態管理してくれるメソッド
    IEnumerator SplashCoroutine() {
        yield return GlobalMethod.global.FeedIn(FEED_SPEED, transform.parent);
        //表示されたら、遷移するまで待つ
        yield return new WaitForSeconds(WAIT_TIME);
        //Titleに遷移
        yield return GlobalMethod.global.FeedOut(FEED_SPEED, transform.parent);
        // The fade-out overlay is destroyed when its fade ends, so this black image keeps the
        // screen covered until the title loads.
        BrackOutImageObject.SetActive(true);
        SceneManager.LoadScene(NEXT_SCENE_NAME);
    }
}
