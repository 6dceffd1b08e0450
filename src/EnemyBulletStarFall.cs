/*
 * Moves a falling bullet: x advances by vec.x*speed per frame, while the y step gains a term that
 * grows with the square root of the frame count. A separate loop checks once a second and destroys
 * the bullet at or below GetMaxBottom.
 */
using System.Collections;
using UnityEngine;

public class EnemyBulletStarFall : MonoBehaviour
{
    Vector2 vec;
    float speed;
    float gravity;

    void Start()
    {
        StartCoroutine(MoveBullet());
        StartCoroutine(DestroyObjectByOutOfRange());
    }

    public void SetParam(Vector2 vec, float speed, float gravity)
    {
        this.vec = vec;
        this.speed = speed;
        this.gravity = gravity;
    }

    IEnumerator MoveBullet()
    {
        int count = 0;
        while (true)
        {
            // inc = sqrt(gravity*count); with gravity 0.5 it reaches 2 at frame 8. Upward bullets
            // (vec.y >= 0) subtract it, so with speed 1 their y step turns downward from frame 3,
            // while downward bullets fall ever faster.
            float inc = Mathf.Sqrt(gravity * Mathf.Sqrt(count * count));

            if (vec.y >= 0) inc *= -1;

            if (speed != 0)
            {
                Vector3 pos = transform.position;

                transform.position = new Vector3(pos.x + vec.x * speed, pos.y + vec.y * (speed + inc), 0);
            }

            count++;

            yield return null;
        }

    }

    IEnumerator DestroyObjectByOutOfRange()
    {
        float y = transform.position.y;
        float bottom = GlobalMethod.global.GetMaxBottom();

        while (y > bottom)
        {
            yield return new WaitForSeconds(1.0f);
            y = transform.position.y;
        }
        Destroy(gameObject);
    }
}
