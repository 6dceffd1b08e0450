/*
 * Runs the boss's non-spell magia. Start marks BossControl as non-spell, sets the "HpGage" gauge
 * to 3000 of 3000 and finds the selected player's clone. StartMagia walks the boss to
 * GetBossInitPos, then runs two endless volleys in parallel: ten orange SmallStar bullets at
 * random angles each second, and three orange BigStar bullets aimed near the player every 2.5
 * seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Magia_0 : MonoBehaviour
{

    private const bool isSpellMagia = false;
    private const float hp = 3000;

    GameObject BossBulletsLayer;

    BossControl bossControl;
    BossHPGageControl bossHPGageControl;

    GameObject Player;

    // Start is called before the first frame update
    void Start()
    {
        BossBulletsLayer = GameObject.Find("BossBulletsLayer/Depth2");

        bossControl = GetComponent<BossControl>();
        bossControl.isSpellMagia = isSpellMagia;

        bossHPGageControl = GameObject.Find("HpGage").GetComponent<BossHPGageControl>();


        bossHPGageControl.SetMaxBossHp(hp);
        bossHPGageControl.SetBossHp(hp);
        Player = GameObject.Find("Player_" + GlobalMethod.global.GetSelectPlayerId() + "(Clone)");


        StartCoroutine(StartMagia());
    }

    IEnumerator StartMagia()
    {
        // The yield waits for Restart to finish, so firing starts only at the initial position.
        yield return StartCoroutine(Restart());
        StartCoroutine(ShotSmallStar());
        StartCoroutine(ShotBigStar());

    }
    IEnumerator Restart()
    {
        Vector3 targetPos = GlobalMethod.global.GetBossInitPos();
        Vector3 moveVec = new Vector3(targetPos.x - transform.position.x, targetPos.y - transform.position.y, 0);

        // The boss moves 1 unit per frame along this unit vector. IsNearTarget accepts a position
        // within 1 unit on each axis, and the final line snaps exactly onto the target.
        moveVec.Normalize();

        while (!IsNearTarget(targetPos))
        {
            transform.position = new Vector3(transform.position.x + moveVec.x * 1f, transform.position.y + moveVec.y * 1f, 0);
            yield return null;
        }
        transform.position = targetPos;
    }

    IEnumerator ShotSmallStar()
    {
        GameObject SmallStarPrefab = Resources.Load<GameObject>("Prefabs/Stage/SmallStar");
        Color orange = new Color(255f / 255f, 200f / 255f, 0f / 255f);
        while (true)
        {
            GlobalMethod.global.CallBossAttackSE();
            for (int i = 0; i < 10; i++)
            {

                GameObject obj = Instantiate(SmallStarPrefab, transform.position, Quaternion.identity, BossBulletsLayer.transform);

                EnemyBulletControl control = obj.GetComponent<EnemyBulletControl>();

                float angle = Random.Range(0f, 180f);
                // x = tan of 0 to 180 degrees with y = ±1 allows any direction except exactly
                // horizontal. Mathf.Sign(0) gives 1.
                Vector2 vector = new Vector2(Mathf.Tan(Mathf.Deg2Rad * angle), Mathf.Sign(Random.Range(-1.0f, 1.0f)));

                vector.Normalize();
                control.SetParam(vector, 4);

                obj.transform.Find("Image").gameObject.GetComponent<Image>().color = orange;
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    IEnumerator ShotBigStar()
    {
        GameObject BigStarPrefab = Resources.Load<GameObject>("Prefabs/Stage/BigStar");
        Color orange = new Color(255f / 255f, 200f / 255f, 0f / 255f);
        while (true)
        {
            GlobalMethod.global.CallBossAttackSE();
            Vector3 targetPos = Player.transform.position;
            Vector2 vec = new Vector2(targetPos.x - transform.position.x, targetPos.y - transform.position.y);
            // forwardAngle is 90 plus the atan2 angle in degrees. With the player straight below,
            // vec = (0, -1), atan2 gives -90 and forwardAngle is 0.
            float forwardAngle = 90 - 180 / Mathf.PI * Mathf.Atan2(vec.y, vec.x) * -1;

            for (int i = 0; i < 3; i++)
            {
                GameObject obj = Instantiate(BigStarPrefab, transform.position, Quaternion.identity, BossBulletsLayer.transform);
                EnemyBulletControl control = obj.GetComponent<EnemyBulletControl>();

                float rand = Random.Range(-30f, 30f);
                // Each shot is spread up to 30 degrees either side. With forwardAngle 0 and vec.y
                // negative, v = (tan(rand), -1): straight down at rand 0 and down-right at rand
                // 30. With the player at lower left, forwardAngle -45 gives (-1, -1), aimed at the
                // player.
                Vector2 v = new Vector2(Mathf.Tan(Mathf.Deg2Rad * (forwardAngle + rand)) * Mathf.Sign(vec.y) * -1, Mathf.Sign(vec.y));
                v.Normalize();
                control.SetParam(v, 3);

                obj.transform.Find("Image").gameObject.GetComponent<Image>().color = orange;
            }
            yield return new WaitForSeconds(2.5f);

        }
    }

    bool IsNearTarget(Vector3 tarPos)
    {
        bool isOkX = false;
        bool isOkY = false;

        Vector3 nowPos = transform.position;

        if (Mathf.Abs(tarPos.x - nowPos.x) < 1) isOkX = true;
        if (Mathf.Abs(tarPos.y - nowPos.y) < 1) isOkY = true;

        return isOkX && isOkY;
    }
}
