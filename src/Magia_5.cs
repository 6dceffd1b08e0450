/*
 * Runs a boss phase that is not a spell phase, with 6000 HP, and never moves the boss. After a
 * 3-second delay it loops forever through two steps. GenerateDust scatters 400 colored dust stars
 * over the four quadrants of the play area, under BossBulletsLayer/Depth0. MoveDust then adds a
 * MoveDust component to every bullet under BossBulletsLayer, so all of them start drifting at
 * once, and waits 15 seconds before the next round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Magia_5 : MonoBehaviour
{
    private const bool isSpellMagia = false;
    private const float hp = 6000;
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
        // A 3-second opening pause, then the cycles begin with no repositioning.
        yield return new WaitForSeconds(3f);
        while (true)
        {
            // Both steps are yielded, so the scatter, the release and the 15-second wait never
            // overlap between cycles.
            yield return StartCoroutine(GenerateDust());
            yield return StartCoroutine(MoveDust());
        }
    }

    IEnumerator Restart()
    {
        var targetPos = GlobalMethod.global.GetBossInitPos();
        var moveVec = new Vector3(targetPos.x - transform.position.x, targetPos.y - transform.position.y,0);
        moveVec.Normalize();
        while (!IsPos(targetPos))
        {
            transform.position = new Vector3(transform.position.x + moveVec.x * 1f,
                transform.position.y + moveVec.y * 1f,0);
            yield return null;
        }
        transform.position = targetPos;
    }

    IEnumerator GenerateDust()
    {
        // The bounds are stored in the order top, bottom, left, right. GetRandomPos relies on this
        // index order.
        float[] rect = new float[] { GlobalMethod.global.GetMaxTop(), GlobalMethod.global.GetMaxBottom(), GlobalMethod.global.GetMaxLeft(), GlobalMethod.global.GetMaxRight() };

        GameObject DustStarPrefab = Resources.Load<GameObject>("Prefabs/Stage/DustStar");

        var count = 0;
        // 100 rounds of 4 stars, 0.05 s apart, place 400 stars over about 5 seconds.
        while (count < 100)
        {
            //SE
            GlobalMethod.global.CallBossAttackSE();

            for (var i=0;i<4;i++)
            {
                    // i doubles as the quadrant index, so each round puts one star in each
                    // quadrant.
                    var obj = Instantiate(DustStarPrefab, GetRandomPos(i, rect), Quaternion.identity, BossBulletsLayer.transform);
                    var image = obj.transform.Find("Image").gameObject.GetComponent<Image>();
                    image.color = GetColor();
                    var PlayerPos = Player.transform.localPosition;
                    var objPos = obj.transform.localPosition;
                    // A star that spawns within 50 units of the player on both axes, in local
                    // positions, is pushed 100 units to the right. The new position is not checked
                    // again.
                    if (Mathf.Abs(PlayerPos.x - objPos.x) < 50 && Mathf.Abs(PlayerPos.y - objPos.y) < 50)
                    {
                        obj.transform.localPosition = new Vector3(objPos.x + 100f, objPos.y, 0);
                    }
            }
            count++;
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator MoveDust()
    {
        // A 1-second pause separates the end of the scatter from the release.
        yield return new WaitForSeconds(1.0f);

        GlobalMethod.global.CallBurstSE();

        // This walks every child of every depth layer under BossBulletsLayer. Every bullet present
        // in any layer gets MoveDust, not only the dust from this cycle.
        foreach (Transform depth in GameObject.Find("BossBulletsLayer").transform)
        {
            foreach (Transform bullet in depth.transform)
            {
                bullet.gameObject.AddComponent<MoveDust>();
            }
        }
        // This wait sets how long the released dust drifts before the next scatter starts.
        yield return new WaitForSeconds(15f);
    }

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
    /// <summary>
    /// Quadrant 0 is top-right, 1 is top-left, 2 is bottom-left and 3 is bottom-right. Any other
    /// value returns (0, 0, 0). Example: with top 800, bottom 0, left 0 and right 600, the center
    /// is (300, 400), and quadrant 2 draws x from 0–300 and y from 0–400.
    /// </summary>
    Vector3 GetRandomPos(int quadrant, float[] rect)
    {
        var centerX = (rect[3] + rect[2]) / 2;
        var centerY = (rect[0] + rect[1]) / 2;
        var posX = 0f;
        var posY = 0f;

        switch (quadrant)
        {
            case 0:
                posX = UnityEngine.Random.Range(centerX, rect[3]);
                posY = UnityEngine.Random.Range(centerY, rect[0]);
                break;
            case 1:
                posX = UnityEngine.Random.Range(rect[2], centerX);
                posY = UnityEngine.Random.Range(centerY, rect[0]);
                break;
            case 2:
                posX = UnityEngine.Random.Range(rect[2], centerX);
                posY = UnityEngine.Random.Range(rect[1], centerY);
                break;
            case 3:
                posX = UnityEngine.Random.Range(centerX, rect[3]);
                posY = UnityEngine.Random.Range(rect[1], centerY);
                break;
        }

        return new Vector3(posX, posY, 0);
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
