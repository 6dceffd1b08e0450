/*
 * Spins this object about its Z axis by speed degrees every frame, so the rate follows the frame
 * rate: speed 2 at 60 frames a second turns 120 degrees a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RotateImage : MonoBehaviour {

    private const float ROTATE_DEG = 1f;

    public float speed;
    private Image image;
    
    void Start() {
        image = GetComponent<Image>();
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate() {
        while(true) {
            transform.Rotate(0f, 0f, ROTATE_DEG * speed);
            yield return null;
        }
    }
}
