/*
 * Plays a one-shot hit flash. count steps 0, 10, ..., 250, so over 26 frames the scale grows from
 * 0 to about 0.98 while alpha falls from 1 to about 0.02, and then the object destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BulletHitEffectControl : MonoBehaviour
{
    private Image image;
    private int count;

    // Start is called before the first frame update
    void Start()
    {
        image = gameObject.GetComponent<Image>();
        count = 0;
        StartCoroutine(DoEffect());
    }

    IEnumerator DoEffect()
    {
        while (count < 256)
        {
            float per = count / 255f;

            transform.localScale = new Vector3(per, per, per);
            image.color = new Color(1, 1, 1, 1f - per);

            count += 10;

            yield return null;
        }
        Destroy(gameObject);

    }
}
