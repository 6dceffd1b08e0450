/*
 * Animates a laser. It tilts 40 degrees to one side, widens along X, sweeps back, narrows, and
 * then destroys its own object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlossomLaserControl : MonoBehaviour {

    // Step中のレーザーの移動スクリプト
    public IEnumerator MoveLaser(bool isRightStart) {
        // A right start tilts by -40 degrees and then sweeps with positive steps; a left start
        // mirrors both signs.
        float defaultAngle = -40.0f;
        //レーザーの初期の角度調整
        if (!isRightStart) {
            defaultAngle = 40.0f;
        }
        transform.Rotate(0, 0, defaultAngle);

        //レーザーを開く
        yield return StartCoroutine(OpenLaser());

        int count = 0;
        float addAngle = 0.1f;
        if (!isRightStart) {
            addAngle *= -1;
        }
        // 400 frames at 0.1 degrees is 40 degrees, which exactly undoes the initial tilt. The beam
        // ends facing the way the object started.
        while(count < 400) {
            transform.Rotate(0, 0, addAngle);
            count++;
            yield return null;
        }

        //レーザーを閉じる
        yield return StartCoroutine(CloseLaser());

        Destroy(this.gameObject);
    }

    public IEnumerator OpenLaser() {
        Vector3 defaultScale = transform.localScale;
        float scaleX = 0;
        // X grows from 0 in steps of 0.05 each frame, so it widens over about 30 frames to roughly
        // 1.5, while Y and Z keep their values.
        while(scaleX <= 1.5f) {
            this.transform.localScale = new Vector3(scaleX, defaultScale.y, defaultScale.z);
            scaleX += 0.05f;
            yield return null;
        }
    }

    public IEnumerator CloseLaser() {
        Vector3 defaultScale = transform.localScale;
        // Closing always starts from a width of 1.5, whatever the current scale.
        float scaleX = 1.5f;
        while(scaleX > 0) {
            this.transform.localScale = new Vector3(scaleX, defaultScale.y, defaultScale.z);
            scaleX -= 0.05f;
            yield return null;
        }
    }
}
