/*
 * Grows this object from scale 0 to a random size between 0.5 and 0.8, adding 0.05 per frame. The
 * last step is not clamped, so a target of 0.62 ends at 0.65.
 */
using System.Collections;
using UnityEngine;

public class DustStarScript : MonoBehaviour
{

    void Start()
    {
        StartCoroutine(ChangeScale());

    }

    IEnumerator ChangeScale()
    {
        float maxScale = Random.Range(0.5f, 0.8f);
        float scale = 0;
        while (scale < maxScale)
        {
            scale += 0.05f;
            transform.localScale = new Vector3(scale, scale, scale);
            yield return null;
        }
    }
}
