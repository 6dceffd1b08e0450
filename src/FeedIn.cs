/*
 * Fades an Image from opaque to transparent by a fixed alpha step each frame, then pins alpha at 0
 * to remove any overshoot below zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FeedIn : MonoBehaviour {

    public IEnumerator FeedInCoroutine(float speed) {
        // スピードを255で除算、ループ内の軽減
        float value = speed / 255;

        Image image = GetComponent<Image>();

        image.color = new Color(image.color.r, image.color.g, image.color.b, 1);
        float alfa = image.color.a;

        // With speed 3 each step is 3/255, so the fade takes about 85 frames.
        while (alfa > 0) {
            // 差分でフェードアウト
            alfa = image.color.a - value; 
            image.color = new Color(image.color.r, image.color.g, image.color.b, alfa);

            // 一旦処理から抜ける
            yield return null;
        }

        image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
    }
}
