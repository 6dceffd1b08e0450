/*
 * Grows a slow sub bullet from scale 0 to 1 in steps of 0.05 per frame, holds it for 1 s, shrinks
 * it back and destroys it. While it overlaps the boss, each physics step deals pow damage, so the
 * total depends on how long the boss stays inside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SubBulletControl_2 : MonoBehaviour
{
    public float pow;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DoLife());
    }

    IEnumerator DoLife()
    {
        yield return StartCoroutine(ScaleUp());
        yield return new WaitForSeconds(1);
        yield return StartCoroutine(ScaleDown());
        Destroy(this.gameObject);
    }

    IEnumerator ScaleUp()
    {
        float scale = 0;
        // Each scaling pass takes about 21 frames.
        while (scale <= 1)
        {
            this.transform.localScale = new Vector3(scale, scale, scale);

            scale += 0.05f;
            yield return null;
        }
    }

    IEnumerator ScaleDown()
    {
        float scale = 1;
        while (scale >= 0)
        {
            this.transform.localScale = new Vector3(scale, scale, scale);

            scale -= 0.05f;
            yield return null;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Boss")
        {
            GlobalMethod.global.DamageBoss(pow);
        }
    }
}
