/*
 * Runs a boss phase that is not a spell phase, with 5000 HP, and puts its bullets under
 * BossBulletsLayer/Depth0. StartMagia waits for Restart to return the boss to its initial
 * position, then starts StarFall. StarFall spawns two StarFall bullets every 0.1 seconds forever.
 * It gives each one a random scale, an angle near vertical, a random speed and a pastel tint from
 * GetColor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Magia_4 : MonoBehaviour
{
    private const bool isSpellMagia = false;
    private const float hp = 5000;
    private GameObject BossBulletsLayer;
    private BossControl bossControl;
    private BossHPGageControl bossHPGageControl;
    private GameObject Player;

    void Start()
    {
        this.BossBulletsLayer = GameObject.Find("BossBulletsLayer/Depth0");

        bossControl = GetComponent<BossControl>();
        bossControl.isSpellMagia = isSpellMagia;

        // ボスHP
        this.bossHPGageControl = GameObject.Find("HpGage").GetComponent<BossHPGageControl>();
        this.bossHPGageControl.SetMaxBossHp(hp);
        this.bossHPGageControl.SetBossHp(hp);

        // プレイヤー
        this.Player = GameObject.Find("Player_" + GlobalMethod.global.GetSelectPlayerId().ToString() + "(Clone)");

        StartCoroutine(StartMagia());
    }

    IEnumerator StartMagia()
    {
        yield return StartCoroutine(Restart());
        StartCoroutine(StarFall());
    }

    IEnumerator Restart()
    {
        var targetPos = GlobalMethod.global.GetBossInitPos();
        var moveVec = new Vector3(targetPos.x - transform.position.x, targetPos.y - transform.position.y, 0);
        moveVec.Normalize();
        while (!IsPos(targetPos))
        {
            transform.position = new Vector3(transform.position.x + moveVec.x * 1f,
                transform.position.y + moveVec.y * 1f, 0);
            yield return null;
        }
        transform.position = targetPos;
    }

    IEnumerator StarFall()
    {
        GameObject SmallStarPrefab = Resources.Load<GameObject>("Prefabs/Stage/StarFall");

        while (true)
        {
            //SE
            GlobalMethod.global.CallBossAttackSE();

            for(var i=0;i<2;i++)
            {
                var obj = Instantiate(SmallStarPrefab, transform.position, Quaternion.identity, BossBulletsLayer.transform);
                // These bullets are driven by EnemyBulletStarFall rather than EnemyBulletControl,
                // so the StarFall prefab must carry that component.
                var bullet = obj.GetComponent<EnemyBulletStarFall>();
                float s = UnityEngine.Random.Range(0.7f, 1f);
                // A uniform scale of 0.7–1 makes the stars differ in size.
                obj.transform.localScale = new Vector3(s,s,s);
                float angleVer = UnityEngine.Random.Range(-15f, 15f);
                // y is fixed at +1 and x is the tangent of the angle, so the direction lies within
                // 15 degrees of straight up (+y). Example: angleVer 15 gives (0.268, 1), which
                // normalizes to about (0.259, 0.966).
                var vec = new Vector2(Mathf.Tan(angleVer * Mathf.PI / 180), 1f);
                vec.Normalize();
                // The speed is random in 2–6. The third argument, 0.1, is passed to
                // EnemyBulletStarFall as it stands.
                float rand = UnityEngine.Random.Range(2f, 6f);
                bullet.SetParam(vec, rand, 0.1f);
                var image = obj.transform.Find("Image").gameObject.GetComponent<Image>();
                image.color = GetColor();
            }
            // Two bullets every 0.1 s comes to about 20 bullets per second.
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// The integer Random.Range(0, 3) returns 0, 1 or 2. One channel is held at 1 and the other two
    /// fall in 0.7–1, giving a pale tint that leans green for 1, blue for 2, and red for 0 through
    /// the default branch.
    /// </summary>
    private Color GetColor()
    {
        var rnd = UnityEngine.Random.Range(0, 3);
        float r, g, b;
        switch (rnd)
        {
            case 1:
                g = 1f;
                r = UnityEngine.Random.Range(0.7f, 1f);
                b = UnityEngine.Random.Range(0.7f, 1f);
                break;
            case 2:
                b = 1f;
                g = UnityEngine.Random.Range(0.7f, 1f);
                r = UnityEngine.Random.Range(0.7f, 1f);
                break;
            default:
                r = 1f;
                g = UnityEngine.Random.Range(0.7f, 1f);
                b = UnityEngine.Random.Range(0.7f, 1f);
                break;
        }
        return new Color(r, g, b);
    }
    private bool IsPos(Vector3 tarPos)
    {
        bool isOkX = false;
        bool isOkY = false;
        var nowPos = transform.position;

        if (Mathf.Abs(tarPos.x - nowPos.x) < 1f)
        {
            isOkX = true;
        }
        if (Mathf.Abs(tarPos.y - nowPos.y) < 1f)
        {
            isOkY = true;
        }

        return isOkX && isOkY;
    }
}
