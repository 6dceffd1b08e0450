/*
 * Moves a player shot in a straight line each frame along the direction given through SetParam. It
 * destroys the shot when it hits a Wall, or when it hits the Boss after dealing its power as
 * damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainBulletControl_0 : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(MoveBullet());
    }

    private Vector2 vec;
    private float pow;

    public void SetParam(Vector2 vec, float pow)
    {
        // SetParam must be called before the next frame. Until then vec is zero and the shot does
        // not move.
        this.vec = vec;
        this.pow = pow;
    }
    
    public float GetPower()
    {
        return pow;
    }

    IEnumerator MoveBullet()
    {
        while (true)
        {
            // Each frame the shot moves 10 times vec. Speed therefore depends on frame rate and on
            // the length of vec the caller passes.
            var x = transform.position.x + vec.x * 10;
            var y = transform.position.y + vec.y * 10;
            transform.position = new Vector3(x, y, 0);
            yield return null;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        string tagName = collision.tag;
        switch (tagName)
        {
            case "Wall":
                Destroy(gameObject);
                break;
            case "Boss":
                // Damage is applied before the shot is destroyed. Colliders with other tags are
                // ignored.
                GlobalMethod.global.DamageBoss(pow);
                Destroy(gameObject);
                break;
        }
    }
}
