/*
 * Controls a player ship moving 3 units per frame that has only a main shot. Start sets life to 4,
 * begins 3 s of blinking invulnerability and starts DoMove and DoMainShot, both endless coroutines
 * that read the keyboard. Movement, bounds clamping, DoInvisible and the hit handler follow the
 * same steps as PlayerControl_0, sharing the isInvisible flag. While Z is held, the main shot
 * fires a 10-bullet fan over 30° every 0.1 s, and the value passed to SetParam doubles when
 * LeftShift is not held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl_1 : MonoBehaviour
{
    GameObject StageCanvas;

    //移動速度
    const float MOVE_SPEED = 3;

    public Image image;
    public int life;
    public GameObject CoreObject;
    Image CoreImage;

    /// <summary>
    /// Set false only at the end of DoInvisible, and a new DoInvisible starts only when it is
    /// false, so blinking periods never overlap.
    /// </summary>
    bool isInvisible;

    // Start is called before the first frame update
    void Start()
    {
        StageCanvas = GameObject.Find("StageCanvas");
        CoreImage = CoreObject.GetComponent<Image>();

        isInvisible = true;
        StartCoroutine(DoInvisible());

        life = 4;
        StartCoroutine(DoMove());
        StartCoroutine(DoMainShot());
    }

    //自機の移動
    private IEnumerator DoMove()
    {
        // The bounds are read once, when the coroutine starts.
        float maxLeft = GlobalMethod.global.GetMaxLeft();
        float maxRight = GlobalMethod.global.GetMaxRight();
        float maxTop = GlobalMethod.global.GetMaxTop();
        float maxBottom = GlobalMethod.global.GetMaxBottom();

        while (true)
        {
            bool is_up_Key_press = Input.GetKey(KeyCode.UpArrow);
            bool is_down_Key_press = Input.GetKey(KeyCode.DownArrow);
            bool is_left_Key_press = Input.GetKey(KeyCode.LeftArrow);
            bool is_right_Key_press = Input.GetKey(KeyCode.RightArrow);
            bool is_Slow = Input.GetKey(KeyCode.LeftShift);

            // While play is stopped the ship stays put and its core image is left unchanged.
            if (!GlobalMethod.global.isPlaying)
            {
                yield return null;
                continue;
            }

            // The core image shows only while LeftShift is held.
            CoreImage.enabled = is_Slow;

            float mX = 0;
            float mY = 0;

            if (is_up_Key_press && !is_down_Key_press) mY = MOVE_SPEED;
            else if (!is_up_Key_press && is_down_Key_press) mY = -(MOVE_SPEED);

            if (is_left_Key_press && !is_right_Key_press) mX = -(MOVE_SPEED);
            else if (!is_left_Key_press && is_right_Key_press) mX = MOVE_SPEED;

            //斜め成分のベクトルを通常に戻す
            if (mX != 0 && mY != 0)
            {
                // Diagonal input keeps length 3: halves of 1.5 give sqrt(4.5) ≈ 2.12 per axis.
                float mX_half = mX / 2;
                float mY_half = mY / 2;
                float mX_after = Mathf.Sqrt((mX_half * mX_half) + (mY_half * mY_half)) * Mathf.Sign(mX);
                float mY_after = Mathf.Sqrt((mX_half * mX_half) + (mY_half * mY_half)) * Mathf.Sign(mY);
                mX = mX_after;
                mY = mY_after;
            }

            // Slow mode turns 3 units per frame into 1.
            if (is_Slow)
            {
                mX /= 3;
                mY /= 3;
            }

            // Each axis is clamped to the bounds separately.
            float moveX = this.transform.position.x + mX;
            float moveY = this.transform.position.y + mY;

            //左の壁にあたったら
            if (moveX < maxLeft)
            {
                moveX = maxLeft;
            }
            else if (moveX > maxRight)//右の壁にめり込んだら
            {
                moveX = maxRight;
            }

            //上の壁にあたったら
            if (moveY > maxTop)
            {
                moveY = maxTop;
            }
            else if (moveY < maxBottom)//下の壁にあたったら
            {
                moveY = maxBottom;
            }

            this.transform.position = new Vector3(moveX, moveY, 0);

            yield return null;
        }
    }

    //自機のメインショット
    private IEnumerator DoMainShot()
    {
        // Loads the MainBullet_1 prefab but drives it through its MainBulletControl_0 component.
        GameObject MainBullet = Resources.Load<GameObject>("Prefabs/Stage/PlayerShot/MainBullet_1");
        GameObject PlayerBulletsLayer = GameObject.Find("PlayerBulletsLayer");

        while (true)
        {
            bool is_fire_Key_Press = Input.GetKey(KeyCode.Z);
            bool is_Shift = Input.GetKey(KeyCode.LeftShift);

            //ショットボタンが押されていたら
            if (is_fire_Key_Press)
            {
                Vector3 playerPos = this.transform.position;

                //弾を10方向に生成
                float sumAngle = 30;
                // The step is 30/9 ≈ 3.33°, so angles run from 15° (i = 0) to -15° (i = 9).
                float angle = (sumAngle) / 9;
                for (int i = 0; i < 10; i++)
                {
                    float bulletAngle = sumAngle - (sumAngle / 2) - (angle * i);
                    // (tan θ, 1) normalized points θ degrees off straight up, positive θ to the
                    // right.
                    Vector2 vec = new Vector2(Mathf.Tan(Mathf.Deg2Rad * bulletAngle), 1);
                    vec.Normalize();

                    GameObject mainBulletObj = Instantiate(MainBullet, playerPos, Quaternion.identity, PlayerBulletsLayer.transform);
                    MainBulletControl_0 main = mainBulletObj.GetComponent<MainBulletControl_0>();

                    // SetParam gets 4 without LeftShift and 2 with it; is_Shift is read once per
                    // volley.
                    float power = 1;
                    if (!is_Shift)
                    {
                        power = 2;
                    }

                    main.SetParam(vec, 2 * power);
                }
            }

            // Volleys repeat at most every 0.1 s.
            yield return new WaitForSeconds(0.1f);
        }
    }

    //無敵になる
    private IEnumerator DoInvisible()
    {
        isInvisible = true;
        // Blinks for 3 s, flipping the ship's alpha between 0 and 1 every 0.1 s.
        float invisibleTime = Time.time + 3;
        bool isIndicate = false;
        while (Time.time < invisibleTime)
        {
            if (isIndicate)
            {
                image.color = new Color(1, 1, 1, 1);
            }
            else
            {
                image.color = new Color(1, 1, 1, 0);
            }

            isIndicate = !isIndicate;

            yield return new WaitForSeconds(0.1f);
        }

        // The ship is left fully visible, then hits count again.
        image.color = new Color(1, 1, 1, 1);
        isInvisible = false;
    }


    /// <summary>
    /// Starting from 4, the fifth accepted hit brings life to -1, adding the death effect and
    /// starting GameOver; DeleteLifeIcon runs on every hit with the new value.
    /// </summary>
    private void DecrementLife()
    {
        life--;

        if (life < 0)
        {
            this.gameObject.AddComponent<GenerateDeathEffect>();

            StartCoroutine(GlobalMethod.global.GameOver());
        }

        GlobalMethod.global.DeleteLifeIcon(life);
    }


    /// <summary>
    /// Boss contact and enemy bullets cost a life the same way, only outside invulnerability.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Boss")
        {
            if (!isInvisible)
            {
                GlobalMethod.global.CallPlayerDamageSE();
                DecrementLife();

                StartCoroutine(DoInvisible());
            }
        }
        else if (collision.tag == "EnemyBullet")
        {
            if (!isInvisible)
            {
                GlobalMethod.global.CallPlayerDamageSE();
                DecrementLife();

                StartCoroutine(DoInvisible());
            }
        }
    }
}
