/*
 * Controls one player ship. Start sets life to 4, begins 3 s of blinking invulnerability and
 * launches three endless coroutines that read the keyboard. DoMove reads the arrow keys and
 * LeftShift every frame, moves the ship at up to 5 units per frame and clamps it inside bounds
 * taken from GlobalMethod.global. While Z is held, DoMainShot and DoSubShot spawn bullet prefabs
 * under PlayerBulletsLayer. A trigger contact with a Boss or EnemyBullet object costs a life and
 * restarts the blinking. The isInvisible flag, shared by OnTriggerEnter2D and DoInvisible, makes
 * the ship ignore hits until the blinking ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl_0 : MonoBehaviour
{
    GameObject StageCanvas;

    //移動速度
    const float MOVE_SPEED = 5;

    public Image image;
    public int life;
    public GameObject CoreObject;
    Image CoreImage;

    /// <summary>
    /// Set true before each DoInvisible starts and false only at its last step; since a new
    /// DoInvisible starts only when this is false, at most one blinking coroutine runs at a time.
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
        // The bounds are read once when the coroutine starts, so later changes to them do not
        // reach this ship.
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

            // Keys are still read above, but while play is stopped the ship neither moves nor
            // updates its core image; the loop just waits a frame.
            if (!GlobalMethod.global.isPlaying)
            {
                yield return null;
                continue;
            }

            // The core image shows only while LeftShift (slow mode) is held.
            CoreImage.enabled = is_Slow;

            float mX = 0;
            float mY = 0;

            // Opposite keys held together cancel, leaving that axis at 0.
            if (is_up_Key_press && !is_down_Key_press) mY = MOVE_SPEED;
            else if (!is_up_Key_press && is_down_Key_press) mY = -(MOVE_SPEED);

            if (is_left_Key_press && !is_right_Key_press) mX = -(MOVE_SPEED);
            else if (!is_left_Key_press && is_right_Key_press) mX = MOVE_SPEED;

            //斜め成分のベクトルを通常に戻す
            if (mX != 0 && mY != 0)
            {
                // Diagonal input is rescaled so its length stays MOVE_SPEED: with 5 and 5 each
                // half is 2.5, sqrt(2.5² + 2.5²) ≈ 3.54 per axis, and 3.54 × √2 ≈ 5.
                float mX_half = mX / 2;
                float mY_half = mY / 2;
                float mX_after = Mathf.Sqrt((mX_half * mX_half) + (mY_half * mY_half)) * Mathf.Sign(mX);
                float mY_after = Mathf.Sqrt((mX_half * mX_half) + (mY_half * mY_half)) * Mathf.Sign(mY);
                mX = mX_after;
                mY = mY_after;
            }

            // Slow mode divides the step by 3, e.g. 5 becomes about 1.67 units per frame; the step
            // is per frame, not scaled by elapsed time.
            if (is_Slow)
            {
                mX /= 3;
                mY /= 3;
            }

            // Each axis is clamped separately, so pushing diagonally into a wall still moves the
            // ship along it.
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
        // The prefab and the parent layer are looked up once for the whole coroutine.
        GameObject MainBullet = Resources.Load<GameObject>("Prefabs/Stage/PlayerShot/MainBullet_0");
        GameObject PlayerBulletsLayer = GameObject.Find("PlayerBulletsLayer");

        while (true)
        {
            //ショットボタンが押されていたら
            if (Input.GetKey(KeyCode.Z))
            {
                Vector3 playerPos = this.transform.position;

                //弾を10方向に生成
                float sumAngle = 60;
                // Ten bullets spread evenly over 60°: the step is 60/9 ≈ 6.67°, so bulletAngle
                // runs from 30° (i = 0) down to -30° (i = 9).
                float angle = (sumAngle) / 9;
                for (int i = 0; i < 10; i++)
                {
                    float bulletAngle = sumAngle - (sumAngle / 2) - (angle * i);
                    // (tan θ, 1) normalized points θ degrees off straight up, with positive θ to
                    // the right; 30° gives about (0.5, 0.87).
                    Vector2 vec = new Vector2(Mathf.Tan(Mathf.Deg2Rad * bulletAngle), 1);
                    vec.Normalize();

                    GameObject mainBulletObj = Instantiate(MainBullet, playerPos, Quaternion.identity, PlayerBulletsLayer.transform);
                    MainBulletControl_0 main = mainBulletObj.GetComponent<MainBulletControl_0>();
                    main.SetParam(vec, 2);
                }
            }

            // This wait runs whether or not Z was held, so volleys come at most every 0.1 s.
            yield return new WaitForSeconds(0.1f);
        }
    }

    //自機のサブショット
    private IEnumerator DoSubShot()
    {
        // One homing strength per bullet, indexed by i; the six entries match the six-bullet loop.
        float[] homingForceArray = { -1, -0.6f, -0.3f, 0.3f, 0.6f, 1 };
        GameObject SubBullet = Resources.Load<GameObject>("Prefabs/Stage/PlayerShot/SubBullet_0");
        GameObject PlayerBulletsLayer = GameObject.Find("PlayerBulletsLayer");

        while (true)
        {
            bool is_fire_Key_Press = Input.GetKey(KeyCode.Z);
            bool isShift = Input.GetKey(KeyCode.LeftShift);

            if (is_fire_Key_Press)
            {
                float sumAngle = 10;
                // Slow mode keeps a 10° fan fired every 0.1 s; normal mode widens it to 60° and
                // first waits an extra 0.1 s, so volleys come about every 0.2 s, and isShift keeps
                // the value read before that wait.
                if (!isShift)
                {
                    sumAngle = 60;
                    yield return new WaitForSeconds(0.1f);
                }

                // The position is read after any wait, so the volley starts from where the ship is
                // now.
                Vector3 playerPos = this.transform.position;

                //弾を6方向に生成
                float angle = (sumAngle) / 5;
                // The step is sumAngle/5: 60° gives 30, 18, 6, -6, -18, -30, and 10° gives 5, 3,
                // 1, -1, -3, -5.
                for (int i = 0; i < 6; i++)
                {
                    float bulletAngle = sumAngle - (sumAngle / 2) - (angle * i);
                    Vector2 vec = new Vector2(Mathf.Tan(Mathf.Deg2Rad * bulletAngle), 1);
                    vec.Normalize();

                    GameObject subBulletObj = Instantiate(SubBullet, playerPos, Quaternion.identity, PlayerBulletsLayer.transform);
                    SubBulletControl_0 sub = subBulletObj.GetComponent<SubBulletControl_0>();
                    // isShift becomes the bullet's isSlow: true sends it straight along vec, false
                    // makes it steer toward the boss using homingForceArray[i].
                    sub.SetParam(vec, 2, isShift, homingForceArray[i]);
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    //無敵になる
    private IEnumerator DoInvisible()
    {
        isInvisible = true;
        // Lasts 3 s of game time. The first pass hides the ship (alpha 0), then each 0.1 s flips
        // visibility, about 30 flips in all.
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

        // The ship ends fully visible, and only then does it accept hits again.
        image.color = new Color(1, 1, 1, 1);
        isInvisible = false;
    }


    /// <summary>
    /// With life set to 4 in Start, the fifth accepted hit brings it to -1, which adds the death
    /// effect and starts GameOver on this component; DeleteLifeIcon gets the new value on every
    /// hit, -1 included.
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
    /// Boss contact and enemy bullets are handled the same way, and other tags are ignored. Each
    /// accepted hit plays the damage sound, takes a life and restarts invulnerability.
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
