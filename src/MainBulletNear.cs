/*
 * Shrinks the object's x scale from 3.5 by 0.1 each frame, then destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainBulletNear : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DoSmall());
    }

    IEnumerator DoSmall()
    {
        var t = 3.5f;
        // The loop runs for roughly 35 frames, while y and z scale stay at 1.
        while (t > 0)
        {
            transform.localScale = new Vector3(t, 1f, 1f);
            t -= 0.1f;
            yield return null;
        }
        Destroy(gameObject);
    }
}
