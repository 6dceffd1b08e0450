/*
 * Makes any object it is attached to drift in a random direction at a random speed of 0.2–1 units
 * per frame. It destroys the object one second after it touches a Wall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveDust : MonoBehaviour
{
    private float deg;
    private float speed;
    private Vector2 vec;

    // 生成
    void Start()
    {
        deg = UnityEngine.Random.Range(0f, 180f);
        speed = UnityEngine.Random.Range(0.2f, 1f);
        // x is the tangent of a random 0–180 degree angle and y is a random ±1. Example: 45
        // degrees with a negative sign gives (1, -1), which normalizes to about (0.707, -0.707).
        vec = new Vector2(Mathf.Tan(deg*Mathf.PI/180), Mathf.Sign(UnityEngine.Random.Range(-1f, 1f)));
        vec.Normalize();
        StartCoroutine(MoveBullet());
    }

    IEnumerator MoveBullet()
    {
        while (true)
        {
            var x = transform.position.x + vec.x * speed;
            var y = transform.position.y + vec.y * speed;
            transform.position = new Vector3(x, y, 0);
            yield return null;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        string tagName = collision.tag;
        if (tagName == "Wall")
        {
            StartCoroutine(DestroyObjectByOutOfRange());
        }
    }

    IEnumerator DestroyObjectByOutOfRange()
    {
        // The 1-second delay lets the dust travel past the wall before it is removed.
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
