/*
 * Expands this image and fades it out, then destroys the object. Scale grows by 0.1 per frame;
 * once it passes 0.5, alpha drops 5/255 per frame from 255 down to 10, about 49 more frames,
 * ending near scale 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeathEffectControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(GenerateEffect());
    }

    IEnumerator GenerateEffect()
    {
        Image image = GetComponent<Image>();

        float alfa = 255;
        float scale = 0;
        while (alfa > 10)
        {
            scale += 0.1f;

            if (scale > 0.5f)
            {
                alfa -= 5;
            }

            transform.localScale = new Vector3(scale, scale, 0);

            image.color = new Color(1f, 1f, 1f, alfa / 255);

            yield return null;
        }

        Destroy(gameObject);
    }


}
