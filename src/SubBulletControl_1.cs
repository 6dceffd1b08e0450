/*
 * Moves one sub bullet in a circle of radius 200 around the object named "Player_1(Clone)". Each
 * frame deg advances by 2, so a full lap takes 180 frames. DoMove is public and is started by
 * another script, as SubShot1Control does. Enemy bullets it touches are removed with a
 * BulletDelete effect, and the boss takes 3 damage on each physics step it stays inside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SubBulletControl_1 : MonoBehaviour
{
    //移動速度
    const float MOVE_SPEED = 2;

    public float deg;

    //サブ弾の威力
    const float SUB_BULLET_POWER = 3;

    public IEnumerator DoMove()
    {
        GameObject Player = GameObject.Find("Player_1(Clone)");
        while (true)
        {
            //移動量
            float moveX = (200 * Mathf.Cos(Mathf.Deg2Rad * deg)) + Player.transform.position.x;
            float moveY = (200 * Mathf.Sin(Mathf.Deg2Rad * deg)) + Player.transform.position.y;

            this.transform.position = new Vector3(moveX, moveY, 0);
            deg += MOVE_SPEED;

            yield return null;
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "EnemyBullet")
        {
            // The effect is spawned at the enemy bullet's position under BossBulletsLayer/Depth2
            // before that bullet is destroyed.
            GameObject BulletDelete = Resources.Load<GameObject>("Prefabs/Stage/BulletDelete");
            GameObject Depth2Layer = GameObject.Find("BossBulletsLayer/Depth2");
            Instantiate(BulletDelete, collision.transform.position, Quaternion.identity, Depth2Layer.transform);

            Destroy(collision.gameObject);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Boss")
        {
            GlobalMethod.global.DamageBoss(SUB_BULLET_POWER);
        }
    }
}
