/*
 * Fades the scene in as soon as it starts, by placing a temporary fade overlay under this object
 * through the shared GlobalMethod helper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FeedInCanvasControl : MonoBehaviour {

    private const float FEED_SPEED = 3; // フェード速度

    // 画面が稼働したら呼ばれるメソッド
    void Start() {
        StartCoroutine(FeedIn());
    }

    // フェードイン用メソッド
    IEnumerator FeedIn() {
        yield return GlobalMethod.global.FeedIn(FEED_SPEED, transform);
    }
}
