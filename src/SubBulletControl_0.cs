/*
 * Moves a player sub bullet every frame and damages the boss on contact. SetParam, called right
 * after Instantiate, fills in the direction, power, slow flag and homing strength that MoveBullet
 * reads. MoveBullet starts from Start and either flies straight along vec at 10 units per frame or
 * steers toward the boss at 5. Touching the Boss deals pow through GlobalMethod.global and
 * destroys the bullet; touching a Wall only destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SubBulletControl_0 : MonoBehaviour
{
    Vector2 vec;
    float pow;

    bool isSlow;
    float homingForce;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(MoveBullet());
    }

    public void SetParam(Vector2 vec, float pow, bool isSlow, float homingForce)
    {
        this.vec = vec;
        this.pow = pow;
        this.isSlow = isSlow;
        this.homingForce = homingForce;
    }

    public float GetPower()
    {
        return pow;
    }

    private IEnumerator MoveBullet()
    {
        // The boss is found by name once; the steering branch reads its position every frame.
        GameObject boss = GameObject.Find("Boss");
        while (true)
        {
            float moveX = 0;
            float moveY = 0;

            if (isSlow)
            {
                moveX = this.transform.position.x + vec.x * 10;
                moveY = this.transform.position.y + vec.y * 10;
            }
            else
            {
                //ボスの座標を取得
                Vector2 boss_pos = new Vector2(boss.transform.position.x, boss.transform.position.y);

                //高さだけ同じにした仮想ベクトルを用いて角度をいい感じにする
                float y_power = boss_pos.y - this.transform.position.y;
                // homingForce times the vertical gap is added to the horizontal gap, so the bullet
                // aims to one side and curves in as it closes: bullet (0,0), boss (0,100), force
                // -1 gives (-100, 100), a 45° up-left heading.
                Vector2 virtual_vec = new Vector2(
                    boss_pos.x - this.transform.position.x + (y_power * homingForce),
                    boss_pos.y - this.transform.position.y);

                //座標の移動距離
                float deg = 90 - Mathf.Rad2Deg * Mathf.Atan2(virtual_vec.y, virtual_vec.x) * -1;
                // Since tan(90° + φ) = -vx/vy, this is (vx/|vy|, sign(vy)), which after
                // normalizing points along virtual_vec.
                Vector2 move_vec = new Vector2(Mathf.Tan(Mathf.Deg2Rad * deg) * Mathf.Sign(virtual_vec.y) * -1, Mathf.Sign(virtual_vec.y));
                move_vec.Normalize();

                moveX = this.transform.position.x + move_vec.x * 5;
                moveY = this.transform.position.y + move_vec.y * 5;
            }

            this.transform.position = new Vector3(moveX, moveY, 0);

            yield return null;
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Boss")
        {
            GlobalMethod.global.DamageBoss(pow);
            Destroy(this.gameObject);
        }
        else if (collision.tag == "Wall")
        {
            Destroy(this.gameObject);
        }
    }
}
