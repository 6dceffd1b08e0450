/*
 * Returns from the home screen to the title scene: plays the cancel sound, then fades out over the
 * assigned canvas at speed 3 and loads the title.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnClickButtonGameHomeControl : MonoBehaviour {
    private const float FEED_SPEED = 3;

    public GameObject GameHomeCanvas;

    // タイトルボタンボタンが押されたら呼ばれるメソッド
    public void OnClickTitleButton() {
        GlobalMethod.global.CallCancelSE();
        StartCoroutine(MoveToNextScene("TitleScene"));
    }

    // 次の画面へ遷移する
    IEnumerator MoveToNextScene(string sceneName) {
        yield return GlobalMethod.global.MoveToNextScene(FEED_SPEED, GameHomeCanvas.transform, sceneName);
    }
}
