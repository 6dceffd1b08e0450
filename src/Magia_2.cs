/*
 * Runs one boss attack phase that is not a spell phase. On Start it flags the BossControl on the
 * same object as non-spell, fills the shared HP gauge to 3000, and finds the spawned player object
 * by the selected player id. StartMagia waits for Restart to glide the boss back to its initial
 * position, then starts LittleShot. LittleShot loops forever, aiming a fan of three big star
 * bullets at the player every 5 seconds and parenting them under BossBulletsLayer/Depth2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Magia_2 : MonoBehaviour
{
    private const bool isSpellMagia = false;
    private const float hp = 3000;
    /// <summary>
    /// Parent for spawned bullets. It is looked up once in Start, so BossBulletsLayer/Depth2 must
    /// already exist when this component starts.
    /// </summary>
    private GameObject BossBulletsLayer;
    private BossControl bossControl;
    private BossHPGageControl bossHPGageControl;
    private GameObject Player;

    void Start()
    {
        this.BossBulletsLayer = GameObject.Find("BossBulletsLayer/Depth2");

        bossControl = GetComponent<BossControl>();
        // This is set before any coroutine starts, so the BossControl holds the phase type before
        // the first shot is fired.
        bossControl.isSpellMagia = isSpellMagia;

        // ボスHP
        this.bossHPGageControl = GameObject.Find("HpGage").GetComponent<BossHPGageControl>();
        // Max and current HP are both set to 3000, so the gauge opens this phase full.
        this.bossHPGageControl.SetMaxBossHp(hp);
        this.bossHPGageControl.SetBossHp(hp);

        // プレイヤー
        this.Player = GameObject.Find("Player_" + GlobalMethod.global.GetSelectPlayerId().ToString() + "(Clone)");
        
        StartCoroutine(StartMagia());
    }

    IEnumerator StartMagia()
    {
        // Yielding on the nested coroutine holds back firing until the boss has arrived.
        // LittleShot is started without a yield, so StartMagia finishes while the firing loop
        // keeps running.
        yield return StartCoroutine(Restart());
        StartCoroutine(LittleShot());
    }

    IEnumerator Restart()
    {
        var targetPos = GlobalMethod.global.GetBossInitPos();
        var moveVec = new Vector3(targetPos.x - transform.position.x, targetPos.y - transform.position.y, 0);
        // The direction is computed once and normalized, so each frame moves exactly 1 unit along
        // a straight line toward the target.
        moveVec.Normalize();
        // The loop ends once IsPos sees the boss within 1 unit on both axes, and the final
        // assignment snaps it exactly onto the target. Example: starting 100 units straight above
        // the target takes 100 frames.
        while (!IsPos(targetPos))
        {
            transform.position = new Vector3(transform.position.x + moveVec.x * 1f,
                transform.position.y + moveVec.y * 1f, 0);
            yield return null;
        }
        transform.position = targetPos;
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
        return new Color(r, g ,b);
    }

    IEnumerator LittleShot()
    {
        GameObject BigStarPrefab = Resources.Load<GameObject>("Prefabs/Stage/BigStarBurst");
        // Channels written as 0–255 values divided by 255 give (1, about 0.78, 0, 1). Every star
        // in the fan gets this same tint.
        Color col = new Color(255f / 255, 200f / 255, 0, 1);

        while (true)
        {
            //SE
            GlobalMethod.global.CallBossAttackSE();

            var playerPos = Player.transform.position;
            var tarVec = new Vector2(playerPos.x - transform.position.x, playerPos.y - transform.position.y);
            // Converts the player's direction to degrees offset by 90. A player straight below
            // gives atan2 of -90, so forwardAngle is 0.
            float forwardAngle = 90 - Mathf.Atan2(tarVec.y, tarVec.x) * 360 / 2 / Mathf.PI * -1;

            // i - 1 gives -1, 0 and 1, so the three stars leave at -20, 0 and +20 degrees around
            // the aimed angle.
            for (var i = 0; i < 3; i++)
            {
                var obj = Instantiate(BigStarPrefab, transform.position, Quaternion.identity, BossBulletsLayer.transform);
                var bullet = obj.GetComponent<EnemyBulletControl>();
                float aroundAngle = (i - 1) * 20;
                // The y part is fixed at ±1 and x comes from tan, so the shot points toward the
                // player's vertical side. With forwardAngle at 0 and the player below, the vector
                // is (0, -1).
                var vec = new Vector2(Mathf.Tan((forwardAngle + aroundAngle) * Mathf.PI / 180) * Mathf.Sign(tarVec.y) * -1, Mathf.Sign(tarVec.y));
                vec.Normalize();
                // Each star gets the normalized direction and a speed of 3 through
                // EnemyBulletControl.
                bullet.SetParam(vec, 3f);
                var image = obj.transform.Find("Image").gameObject.GetComponent<Image>();
                image.color = col;
            }
            yield return new WaitForSeconds(5f);
        }
    }
    /// <summary>
    /// Returns true only when both the x and the y distance are strictly under 1. Each component of
    /// a 1-unit step is at most 1, and the window is 2 units wide on each axis, so a straight
    /// approach lands inside it rather than stepping over it.
    /// </summary>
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
