/*
 * Sends the player from the gallery back to the title scene. It fades out over the assigned
 * gallery canvas at speed 3, which is 3/255 alpha per frame, before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnClickButtonGalleryControl : MonoBehaviour {

    public GameObject GalleryCanvas;

    private const float FEED_SPEED = 3;

    // Start is called before the first frame update
    void Start() {
        
    }

    // タイトルボタンボタンが押されたら呼ばれるメソッド
    public void OnClickTitleButton() {
        StartCoroutine(MoveToNextScene("TitleScene"));
    }

    // 次の画面へ遷移する
    IEnumerator MoveToNextScene(string sceneName) {
        yield return GlobalMethod.global.MoveToNextScene(FEED_SPEED, GalleryCanvas.transform, sceneName);
    }
}
