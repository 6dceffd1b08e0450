/*
 * Pulses an image's alpha every frame along a sine of time. The formula keeps alpha between 0.5
 * and 1, and speed sets how fast it cycles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FlashingImage : MonoBehaviour {

    public float speed;
    private Image image;
    
    void Start() {
        image = GetComponent<Image>();
        StartCoroutine(Flashing());
    }

    IEnumerator Flashing() {
        while(true) {
            float alfa = (Mathf.Sin(Time.time * speed) + 1) / 4 + 0.5f;
            image.color = new Color(image.color.r, image.color.g, image.color.b, alfa);
            yield return null;
        }
    }
}
