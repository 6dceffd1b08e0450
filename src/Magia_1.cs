/*
 * Runs the boss's spell magia. Start marks BossControl as a spell and sets the "HpGage" gauge to
 * 3000 of 3000. StartMagia moves the boss to GetBossInitPos, lowers it to half of GetMaxTop, and
 * only then starts an endless rotating ring of six pale bullets every 0.3 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Magia_1 : MonoBehaviour
{

    private const bool isSpellMagia = true;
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
        yield return StartCoroutine(Restart());
        // Each yield waits for the previous movement to finish, so firing begins at the final
        // position.
        yield return StartCoroutine(Move());
        StartCoroutine(ShotSmallStar());
        

    }

    IEnumerator Restart()
    {
        Vector3 targetPos = GlobalMethod.global.GetBossInitPos();
        Vector3 moveVec = new Vector3(targetPos.x - transform.position.x, targetPos.y - transform.position.y, 0);

        moveVec.Normalize();

        while (!IsNearTarget(targetPos))
        {
            transform.position = new Vector3(transform.position.x + moveVec.x * 1f, transform.position.y + moveVec.y * 1f, 0);
            yield return null;
        }
        transform.position = targetPos;
    }

    IEnumerator Move()
    {
        // The boss moves down 1 unit per frame until y is at or below center, then y snaps to
        // center. A boss that starts below center is only snapped up to it.
        float center = GlobalMethod.global.GetMaxTop() / 2;
        while (transform.position.y > center)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - 1f, 0);
            yield return null;
        }

        transform.position = new Vector3(transform.position.x, center, 0);
    }

    IEnumerator ShotSmallStar()
    {
        GameObject SmallStarPrefab = Resources.Load<GameObject>("Prefabs/Stage/SmallStar");
        float aroundAngle = 1;
        while (true)
        {
            GlobalMethod.global.CallBossAttackSE();
            for (int i = 0; i < 6; i++)
            {

                GameObject obj = Instantiate(SmallStarPrefab, transform.position, Quaternion.identity, BossBulletsLayer.transform);

                EnemyBulletControl control = obj.GetComponent<EnemyBulletControl>();

                // Six bullets sit 60 degrees apart, offset by aroundAngle. The first volley uses
                // 1, 61, 121, 181, 241 and 301 degrees, which after Normalize give about (-0.02,
                // -1), (-0.87, -0.49), (0.86, -0.52), (0.02, 1), (0.87, 0.49) and (-0.86, 0.52).
                float angle = (i * 60 + aroundAngle) % 360;

                int symbol = 1;
                if (angle <= 180) symbol *= -1;

                Vector2 vector = new Vector2(Mathf.Tan(Mathf.Deg2Rad * angle) * symbol, symbol);
                vector.Normalize();
                control.SetParam(vector, 2);

                Color color = GetColor();
                obj.transform.Find("Image").gameObject.GetComponent<Image>().color = color;
            }

            // The ring turns 5 degrees per volley. With bullets 60 degrees apart, it matches its
            // starting layout after 12 volleys, 3.6 seconds.
            aroundAngle += 5.0f;

            yield return new WaitForSeconds(0.3f);
        }
    }

    Color GetColor()
    {
        // Float Random.Range can return 3, which also takes default. One channel is always 1, and
        // the other two fall between 0.7 and 1.
        int rand = (int)Random.Range(0f, 3f);
        switch(rand)
        {
            case 0:
                return new Color(1f, Random.Range(0.7f, 1.0f), Random.Range(0.7f, 1.0f));
            case 1:
                return new Color(Random.Range(0.7f, 1.0f), 1f, Random.Range(0.7f, 1.0f));
            default:
                return new Color(Random.Range(0.7f, 1.0f), Random.Range(0.7f, 1.0f), 1f);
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
