/*
 * Runs one boss spell phase with 5000 HP and puts its bullets under BossBulletsLayer/Depth0.
 * StartMagia runs Restart, then Move, and yields on each, so the boss first returns to its initial
 * position and then sinks to half the top bound. Only after both moves does ShotSmallStar start.
 * ShotSmallStar fires rotating rings of six small stars in bursts of eight volleys, with 20-second
 * pauses between bursts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Magia_3 : MonoBehaviour
{
    private const bool isSpellMagia = true;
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
        // Move starts only after Restart has finished, so the descent always begins from the
        // initial position.
        yield return StartCoroutine(Move());
        StartCoroutine(ShotSmallStar());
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

    IEnumerator Move() 
    {
        float center = GlobalMethod.global.GetMaxTop() / 2;
        // The boss drops 1 unit per frame. If it is already at or below center, the loop is
        // skipped and the assignment after it moves the boss up to center.
        while (transform.position.y > center) 
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - 1f, 0);
            yield return null;
        }
        transform.position = new Vector3(transform.position.x, center, 0);
    }

    IEnumerator ShotSmallStar()
    {
        GameObject SmallStarPrefab = Resources.Load<GameObject>("Prefabs/Stage/SmallStarBurst");
        // aroundAngle is never reset, so the ring keeps turning 5 degrees per volley across all
        // bursts.
        var aroundAngle = 1f;
        int count = 0;
        while (true)
        {
            //SE
            GlobalMethod.global.CallBossAttackSE();

            for (var i = 0; i < 6; i++)
            {
                var obj = Instantiate(SmallStarPrefab, transform.position, Quaternion.identity, BossBulletsLayer.transform);
                var bullet = obj.GetComponent<EnemyBulletControl>();
                // Six spokes sit 60 degrees apart. The modulo keeps the angle in 0–360 while
                // aroundAngle grows.
                float angle = (i * 60 + aroundAngle) % 360;
                var mul = 1;
                if (angle <= 180.0f)
                    mul = -1;
                // With angle 1, mul is -1 and the vector is about (-0.017, -1), pointing down.
                // With angle 181, mul is 1 and the vector is about (0.017, 1), pointing up. So
                // angles up to 180 head downward and the rest head upward.
                var vec = new Vector2(Mathf.Tan(angle * Mathf.PI / 180) * mul, mul);
                vec.Normalize();
                bullet.SetParam(vec, 5f);
                // The tint is black at alpha 0.2.
                var col = new Color(0, 0, 0, 0.2f);
                var image = obj.transform.Find("Image").gameObject.GetComponent<Image>();
                image.color = col;
            }
            aroundAngle += 5f;
            count++;
            yield return new WaitForSeconds(0.2f);
            // count passes 7 after the eighth volley. That burst of eight volleys, 0.2 s apart, is
            // then followed by a 20-second rest.
            if(count > 7)
            {
                yield return new WaitForSeconds(20f);
                count = 0;
            }
        }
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
