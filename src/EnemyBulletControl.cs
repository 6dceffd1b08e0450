/*
 * Moves a bullet in a straight line, vec*speed world units per frame, and destroys it one second
 * after it enters a trigger tagged "Wall".
 */
using System.Collections;
using UnityEngine;

public class EnemyBulletControl : MonoBehaviour
{
    Vector2 vec;
    float speed;

    void Start()
    {
        StartCoroutine(MoveBullet());
    }

    /// <summary>
    /// Spawners call this right after Instantiate, before Start runs, so movement uses these values
    /// from the first frame. Until then, speed 0 keeps the bullet still.
    /// </summary>
    public void SetParam(Vector2 vec, float speed)
    {
        this.vec = vec;
        this.speed = speed;
    }

    IEnumerator MoveBullet()
    {
        while (true)
        {
            if (speed != 0)
            {
                Vector3 pos = transform.position;

                transform.position = new Vector3(pos.x + vec.x * speed, pos.y + vec.y * speed, 0);
            }

            yield return null;
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Wall")
        {
            StartCoroutine(DestroyObjectByOutOfRange());
        }
    }

    IEnumerator DestroyObjectByOutOfRange()
    {
        yield return new WaitForSeconds(1.0f);
        Destroy(gameObject);
    }
}
