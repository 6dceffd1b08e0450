/*
 * Bobs this object up and down forever: each frame adds sin(count*0.05)*0.2 to y, one cycle taking
 * about 126 frames, and keeps z at 0.
 */
using System.Collections;
using UnityEngine;

public class BossImageMove : MonoBehaviour
{
    const float SPEED = 0.05f;
    const float VALUE = 0.2f;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(MoveUpDown());
    }


    IEnumerator MoveUpDown()
    {
        int count = 0;
        while (true)
        {
            Vector3 pos = transform.position;
            transform.position = new Vector3(pos.x, pos.y + Mathf.Sin(count * SPEED) * VALUE, 0);
            count++;
            yield return null;
        }
    }
}
