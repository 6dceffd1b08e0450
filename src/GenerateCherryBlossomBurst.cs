/*
 * On start, scatters five CherryBullet falling bullets from this position under
 * "BossBulletsLayer/Depth0". It then plays an expanding, fading flash on this image and destroys
 * the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GenerateCherryBlossomBurst : MonoBehaviour
{

    void Start()
    {
        {

            GameObject prefab = Resources.Load<GameObject>("Prefabs/Stage/CherryBullet");
            GameObject bossBulletsLayer = GameObject.Find("BossBulletsLayer/Depth0");
            for (int i = 0; i < 5; i++)
            {

                GameObject obj = Instantiate(prefab, transform.position, Quaternion.identity, bossBulletsLayer.transform);

                EnemyBulletStarFall control = obj.GetComponent<EnemyBulletStarFall>();

                float angle = Random.Range(1f, 179f);
                // The int overload Random.Range(-1, 1) returns -1 or 0, and Mathf.Sign(0) is 1, so
                // y is -1 or 1. x = tan of 1 to 179 degrees ranges from steep to nearly flat,
                // leftward or rightward.
                Vector2 vector = new Vector2(Mathf.Tan(Mathf.Deg2Rad * angle), Mathf.Sign(Random.Range(-1, 1)));
                vector.Normalize();
                float speed = Random.Range(0.5f, 1.0f);
                // Each bullet gets a random speed between 0.5 and 1 with gravity 0.5, so upward
                // ones arc over and fall.
                control.SetParam(vector, speed, 0.5f);
            }
        }

        StartCoroutine(CherryEffect());
    }

    IEnumerator CherryEffect()
    {
        Image image = GetComponent<Image>();

        float alfa = 255;
        float scale = 0;
        while (alfa > 10)
        {
            scale += 0.1f;

            // Unlike the death flash, fading waits until the scale passes 1, then alpha drops 5
            // per frame down to 10.
            if (scale > 1.0f)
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
