/*
 * Controls a player ship moving 4 units per frame, with a fine slow mode, a narrow main shot and a
 * sub shot that changes with LeftShift. Start sets life to 4, begins 3 s of blinking
 * invulnerability and starts DoMove, DoMainShot and DoSubShot as endless coroutines that read the
 * keyboard. While Z is held, the main shot fires four bullets every 0.1 s. DoSubShot either fires
 * four boss-seeking bullets from the ship or, in slow mode, places one SubSlowBullet on the boss.
 * OnTriggerEnter2D and DoInvisible share the isInvisible flag, so damage lands only between
 * blinking periods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl_2 : MonoBehaviour
{
    GameObject StageCanvas;

    //移動速度
    const float MOVE_SPEED = 4;

    public Image image;
    public int life;
    public GameObject CoreObject;
    Image CoreImage;

    /// <summary>
    /// Cleared only as DoInvisible's last step; a hit restarts DoInvisible only when it is false.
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
        StartCoroutine(DoSubShot());
    }

    //自機の移動
    private IEnumerator DoMove()
    {
        // The bounds are read once when movement starts.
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

            // While play is stopped nothing moves and the core image is not updated.
            if(!GlobalMethod.global.isPlaying)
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
                // Diagonal input keeps length 4: halves of 2 give sqrt(8) ≈ 2.83 per axis.
                float mX_half = mX / 2;
                float mY_half = mY / 2;
                float mX_after = Mathf.Sqrt((mX_half * mX_half) + (mY_half * mY_half)) * Mathf.Sign(mX);
                float mY_after = Mathf.Sqrt((mX_half * mX_half) + (mY_half * mY_half)) * Mathf.Sign(mY);
                mX = mX_after;
                mY = mY_after;
            }

            // Slow mode divides by 16: 4 becomes 0.25 per frame straight, about 0.18 per axis
            // diagonally.
            if (is_Slow)
            {
                mX /= 16;
                mY /= 16;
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
        GameObject MainBullet = Resources.Load<GameObject>("Prefabs/Stage/PlayerShot/MainBullet_2");
        GameObject PlayerBulletsLayer = GameObject.Find("PlayerBulletsLayer");

        while (true)
        {
            //ショットボタンが押されていたら
            if (Input.GetKey(KeyCode.Z))
            {
                Vector3 playerPos = this.transform.position;

                //弾を4方向に生成
                float sumAngle = 10;
                // Four bullets over 10°: the step is 10/3 ≈ 3.33°, giving 5°, 1.67°, -1.67° and
                // -5°.
                float angle = (sumAngle) / 3;
                for (int i = 0; i < 4; i++)
                {
                    float bulletAngle = sumAngle - (sumAngle / 2 ) - (angle * i);
                    // (tan θ, 1) normalized points θ degrees off straight up, positive θ to the
                    // right.
                    Vector2 vec = new Vector2(Mathf.Tan(Mathf.Deg2Rad * bulletAngle), 1);
                    vec.Normalize();

                    GameObject mainBulletObj = Instantiate(MainBullet, playerPos, Quaternion.identity, PlayerBulletsLayer.transform);
                    MainBulletControl_0 main = mainBulletObj.GetComponent<MainBulletControl_0>();
                    main.SetParam(vec, 2);
                }
            }

            // Main volleys repeat at most every 0.1 s.
            yield return new WaitForSeconds(0.1f);
        }
    }

    //自機のサブショット
    private IEnumerator DoSubShot()
    {
        // One homing strength per quick bullet, in the fan's order from the 30° bullet to the -30°
        // one.
        float[] homingForceArray = { -1, -0.4f, 0.4f, 1 };
        GameObject SubQuickBullet = Resources.Load<GameObject>("Prefabs/Stage/PlayerShot/SubQuickBullet_2");
        GameObject SubSlowBullet = Resources.Load<GameObject>("Prefabs/Stage/PlayerShot/SubSlowBullet_2");
        GameObject PlayerBulletsLayer = GameObject.Find("PlayerBulletsLayer");
        // The boss is found by name once, when the coroutine starts; each slow shot uses its
        // position at that moment.
        GameObject Boss = GameObject.Find("Boss");

        while (true)
        {
            bool is_fire_Key_Press = Input.GetKey(KeyCode.Z);
            bool isShift = Input.GetKey(KeyCode.LeftShift);

            if (is_fire_Key_Press)
            {
                // Slow mode spawns one SubSlowBullet at the boss and assigns pow right after
                // Instantiate, before that object's Start runs. It then waits 1 s plus the 0.2 s
                // below, about 1.2 s per shot.
                if (isShift)
                {
                    GameObject subSlowObj = Instantiate(SubSlowBullet, Boss.transform.position, Quaternion.identity, PlayerBulletsLayer.transform);
                    SubBulletControl_2 sub = subSlowObj.GetComponent<SubBulletControl_2>();
                    sub.pow = 3;

                    yield return new WaitForSeconds(1);
                }
                else
                {
                    float sumAngle = 60;
                    Vector3 playerPos = this.transform.position;

                    //弾を4方向に生成
                    float angle = (sumAngle) / 3;
                    // The step is 60/3 = 20°, giving 30°, 10°, -10° and -30°.
                    for (int i = 0; i < 4; i++)
                    {
                        float bulletAngle = sumAngle - (sumAngle / 2) - (angle * i);
                        Vector2 vec = new Vector2(Mathf.Tan(Mathf.Deg2Rad * bulletAngle), 1);
                        vec.Normalize();

                        GameObject subQuickObj = Instantiate(SubQuickBullet, playerPos, Quaternion.identity, PlayerBulletsLayer.transform);
                        SubBulletControl_0 sub = subQuickObj.GetComponent<SubBulletControl_0>();
                        // isShift is always false in this branch, so each quick bullet steers
                        // toward the boss with homingForceArray[i]; vec is passed but the steering
                        // path does not read it.
                        sub.SetParam(vec, 3, isShift, homingForceArray[i]);
                    }
                }
            }

            // Normal volleys repeat about every 0.2 s.
            yield return new WaitForSeconds(0.2f);
        }
    }

    //無敵になる
    private IEnumerator DoInvisible()
    {
        isInvisible = true;
        // Blinks for 3 s, flipping alpha every 0.1 s and starting hidden.
        float invisibleTime = Time.time + 3;
        bool isIndicate = false;
        while(Time.time < invisibleTime)
        {
            if(isIndicate)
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

        // The ship is left visible before hits are accepted again.
        image.color = new Color(1, 1, 1, 1);
        isInvisible = false;
    }


    /// <summary>
    /// From 4, the fifth accepted hit brings life to -1 and starts the death effect and GameOver;
    /// DeleteLifeIcon gets the new value on every hit.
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
    /// Boss contact and enemy bullets cost a life only outside invulnerability.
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
        else if(collision.tag == "EnemyBullet")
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
