/*
 * Sets up a stage scene and watches for keys that leave it. Start selects and starts the stage
 * BGM, derives movement bounds from the four walls, spawns the chosen player prefab under
 * PlayerLayer at the shared initial position, and labels it by id. It then starts a per-frame key
 * poll. Pressing R or T runs a transition that clears the shared playing and game-clear flags
 * before fading StageCanvas out into the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>Stage シーン共通制御</summary>
public class StageGameControl : MonoBehaviour
{
    private const float FEED_SPEED = 3.0f; // フェードインアウトのスピード

    /// <summary>
    /// In Start each wall's inner edge becomes a movement bound, its position offset by half its
    /// RectTransform size toward the play area; e.g. a top wall at y 500 with height 40 gives 480.
    /// </summary>
    public GameObject TopWall;     // 上画面の壁
    public GameObject BottomWall;    // 下画面の壁
    public GameObject LeftWall;    // 左画面の壁
    public GameObject RightWall;    // 右画面の壁

    public GameObject PlayerNameTextObj; // プレイヤーの名前のテキストのオブジェクト

    private GameObject StageCanvas; // StageCanvasのオブジェクト

    // Start is called before the first frame update
    void Start()
    {
        // GlobalScriptのAudioClipをセット
        GlobalMethod.global.SetAudioClip("stage");

        GlobalMethod.global.StartBGM();

        // GlobalScriptのmaxPosの値の初期化
        GlobalMethod.global.InitMaxPos(
        TopWall.transform.position.y - TopWall.GetComponent<RectTransform>().sizeDelta.y / 2,
        BottomWall.transform.position.y + BottomWall.GetComponent<RectTransform>().sizeDelta.y / 2,
        LeftWall.transform.position.x + LeftWall.GetComponent<RectTransform>().sizeDelta.x / 2,
        RightWall.transform.position.x - RightWall.GetComponent<RectTransform>().sizeDelta.x / 2
        );

        // プレイヤーの初期化
        InitPlayer(GlobalMethod.global.GetSelectPlayerId());
        //プレイヤーの名前のテキストを変更
        SetPlayerNameText(GlobalMethod.global.GetSelectPlayerId());

        // StageCanvasを取得
        StageCanvas = GameObject.Find("StageCanvas");

        // StageCanvas is assigned just above, so it is already set when the key poll can first
        // trigger a transition.
        StartCoroutine(InputCommandKey());
    }

    /**
     * プレイヤーをHomeの選択したものに基づいて生成する
     * @param    id        セットする選択したプレイヤーのID
     */
    void InitPlayer(int id)
    {
        // 指定のプレイヤ―のオブジェクトをPlayerLayerの子オブジェクトとして生成
        Instantiate(
            Resources.Load<GameObject>("Prefabs/Stage/Player/Player_" + id),
            GlobalMethod.global.GetPlayerInitPos(),
            Quaternion.identity,
            GameObject.Find("PlayerLayer").transform
            );
    }

    /**
     * プレイヤーの名前のテキストを設定する
     * @param    id        セットする選択したプレイヤーのID
     */
    void SetPlayerNameText(int id)
    { 
        // Ids 0 to 3 each map to a fixed name; any other id leaves the label empty.
        switch(id) {
            case 0:
                PlayerNameTextObj.GetComponent<Text>().text = "スライム";
                break;
            case 1:
                PlayerNameTextObj.GetComponent<Text>().text = "オーク";
                break;
            case 2:
                PlayerNameTextObj.GetComponent<Text>().text = "食肉草";
                break;
            case 3:
                PlayerNameTextObj.GetComponent<Text>().text = "魔王";
                break;
            default:
                PlayerNameTextObj.GetComponent<Text>().text = "";
                break;
        }
    }

    /** コマンドキー
     * キーボードのキーを感知する
     * 
     */
    private IEnumerator InputCommandKey()
    {
        // Polls once per frame through yield return null. R wins when both keys are held, and
        // yielding the transition makes the loop wait on it before polling again.
        while(true) {
            bool rKey = Input.GetKey(KeyCode.R);
            bool tKey = Input.GetKey(KeyCode.T);

            if (rKey) {
                yield return MoveToNextScene("Stage");
            } else if (tKey) {
                yield return MoveToNextScene("GameHomeScene");
            }

            yield return null;
        }
    }

    /** MoveToNextScene
     * Stageシーンから、指定のシーンへ移動する遷移処理
     * @param       sceneName       移動先のScene名
     */
    private IEnumerator MoveToNextScene(string sceneName)
    {
        // 再生フラグをfalse
        GlobalMethod.global.isPlaying = false;

        // ゲームクリアフラグを元に戻す
        GlobalMethod.global.gameClearFlg = false;

        // フェードアウトしながら、
        // GlobalScriptのMoveToNextScene()で、指定のシーンに遷移
        yield return GlobalMethod.global.MoveToNextScene(FEED_SPEED, StageCanvas.transform, sceneName);
    }
}
