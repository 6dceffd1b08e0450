/*
 * Runs a cherry-blossom boss spell phase with 7000 HP. StartMagia shows the blossom background,
 * moves the boss 50 units above its initial position, and then starts GenerateCherryBlossom. It
 * then polls the HP gauge every frame. Blossom bursts rain from the upper screen from the start,
 * and their count per volley rises from 3 to 5 once HP drops below 0.7. When HP reaches 0.4 or
 * below, StartLaser adds alternating BlossomLaser sweeps under Depth2 while the blossoms continue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Magia_6 : MonoBehaviour
{
    private const bool isSpellMagia = true;
    private const float hp = 7000;
    private GameObject BossBulletsLayer;
    private BossControl bossControl;
    private BossHPGageControl bossHPGageControl;
    private GameObject Player;
    private GameObject CherryBlossomLaser;
    private GameObject CherryBlossomLaserCanvas;
    /// <summary>
    /// GenerateCherryBlossom switches to five bursts per volley once GetBossHpPercentage falls
    /// below this value.
    /// </summary>
    private const float ADD_CHERRY_BLOSSOM_HP = 0.7f;
    /// <summary>
    /// StartLaser begins once GetBossHpPercentage is at or below this value.
    /// </summary>
    private const float START_LASER_HP = 0.4f;
    void Start()
    {
        bossControl = GetComponent<BossControl>();
        bossControl.isSpellMagia = isSpellMagia;

        // ボスHP
        this.bossHPGageControl = GameObject.Find("HpGage").GetComponent<BossHPGageControl>();
        this.bossHPGageControl.SetMaxBossHp(hp);
        this.bossHPGageControl.SetBossHp(hp);

        // プレイヤー
        this.Player = GameObject.Find("Player_" + GlobalMethod.global.GetSelectPlayerId().ToString() + "(Clone)");

        CherryBlossomLaser = Resources.Load<GameObject>("Prefabs/Stage/BlossomLaser");
        CherryBlossomLaserCanvas = GameObject.Find("BossBulletsLayer/Depth2");

        StartCoroutine(StartMagia());
    }

    IEnumerator StartMagia()
    {
        // The background starts appearing before the boss moves.
        AppendCherryBlossom();
        yield return StartCoroutine(Move());
        StartCoroutine(GenerateCherryBlossom());

        // This polls once per frame. Blossom generation is already running in parallel, so the
        // lasers are added on top of it rather than replacing it.
        while(bossHPGageControl.GetBossHpPercentage() > START_LASER_HP)
        {
            yield return null;
        }

        StartCoroutine(StartLaser());
    }

    private void AppendCherryBlossom()
    {
        GlobalMethod.global.CallSakuraSE();

        var CherryBlossomBackgroundObject = GameObject.Find("CherryBlossomBackground");
        CherryBlossomBackgroundObject.SetActive(true);
        var cherryBlossomBackground = CherryBlossomBackgroundObject.GetComponent<CherryBlossomBackground>();
        // Append runs as a coroutine started by this component, so it is tied to this
        // MonoBehaviour's lifetime.
        StartCoroutine(cherryBlossomBackground.Append());
    }

    IEnumerator Move()
    {
        var initPos = GlobalMethod.global.GetBossInitPos();
        // The target is the initial position raised by 50 units.
        var targetPos = new Vector3(initPos.x, initPos.y + 50f, 0);
        var moveVec = new Vector3(targetPos.x - transform.position.x, targetPos.y - transform.position.y, 0);
        moveVec.Normalize();
        while (!IsPos(targetPos))
        {
            transform.position = new Vector3(transform.position.x + moveVec.x * 1,
                transform.position.y + moveVec.y * 1f, 0);
            yield return null;
        }
        transform.position = targetPos;
    }

    IEnumerator GenerateCherryBlossom()
    {
        var numberOfBullet = 3;
        var maxY = GlobalMethod.global.GetMaxTop() - 50f;
        var minY = GlobalMethod.global.GetMaxTop() / 2 + 150f;
        var BulletsCanvas = GameObject.Find("BossBulletsLayer/Depth0");
        var BulletsPrefab = Resources.Load<GameObject>("Prefabs/Stage/CherryBlossomBurst");

        while (true)
        {
            //SE
            GlobalMethod.global.CallBossAttackSE();

            // width is half a lane. The lanes are centered at width times 1, 3, 5 and so on.
            var width = (GlobalMethod.global.GetMaxLeft() + GlobalMethod.global.GetMaxRight()) / numberOfBullet / 2;
            for(var i=0; i< numberOfBullet; i++)
            {
                // Each burst is jittered within its lane. Example: with left 0, right 600 and 3
                // bullets, width is 100, the centers are 100, 300 and 500, and the jitter is about
                // ±66.7. With 5 bullets, width is 60 and the jitter is ±48.
                var x = width * (2 * i + 1) + UnityEngine.Random.Range(-width * (numberOfBullet - 1) / numberOfBullet, width * (numberOfBullet - 1) / numberOfBullet);
                // Bursts fall between half the top bound plus 150 and the top bound minus 50.
                var y = UnityEngine.Random.Range(minY, maxY);
                Instantiate(BulletsPrefab, new Vector3(x, y, 0), Quaternion.identity, BulletsCanvas.transform);
            }
            // The check runs after spawning, so the change takes effect on the next volley.
            // Nothing sets the count back to 3.
            if(bossHPGageControl.GetBossHpPercentage() < ADD_CHERRY_BLOSSOM_HP)
            {
                numberOfBullet = 5;
            }
            yield return new WaitForSeconds(1.5f);
        }
    }

    IEnumerator StartLaser()
    {
        var isRightStart = true;
        while (true)
        {
            //SE
            GlobalMethod.global.CallLaserSE();

            var laser = Instantiate(CherryBlossomLaser, transform.position, Quaternion.identity, CherryBlossomLaserCanvas.transform).GetComponent<BlossomLaserControl>();
            // The loop waits for each laser's MoveLaser to finish before flipping the side and
            // pausing 4 s, so this loop has only one laser active at a time.
            yield return StartCoroutine(laser.MoveLaser(isRightStart));
            isRightStart = !isRightStart;
            yield return new WaitForSeconds(4f);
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
