/*
 * Fades an Image from transparent to opaque by speed/255 alpha each frame, then pins alpha at
 * exactly 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FeedOut : MonoBehaviour {

    public IEnumerator FeedOutCoroutine(float speed) {
        // スピードを255で除算、ループ内の軽減
        float value = speed / 255;

        Image image = GetComponent<Image>();
        // 透明な黒画像をセット
        image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
        float alfa = image.color.a;

        // With speed 5 each step is 5/255, so the screen is fully covered after about 51 frames.
        while (alfa < 1) {
            // 差分でフェードイン
            alfa = image.color.a + value;
            image.color = new Color(image.color.r, image.color.g, image.color.b, alfa);

            // 一旦処理から抜ける
            yield return null;
        }

        image.color = new Color(image.color.r, image.color.g, image.color.b, 1);
    }

}
