/*
 * Tracks the boss's current and maximum HP and shows their ratio as the fill of this Image. Each
 * setter and each hit refreshes the fill. When damage pushes HP below zero, it clamps HP to zero
 * and has the "Boss" object's BossControl drop a magia, start the next one and go invisible for 4
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHPGageControl : MonoBehaviour
{

    BossControl bossControl;

    float maxBossHp;	//ボスの初期ＨＰ
    float bossHp;	//ボスの現在のＨＰ

    Image image;

    void Start()
    {
        // Both start at 1, so the gauge reads full (1/1) until a magia sets real values.
        maxBossHp = 1.0f;
        bossHp = 1.0f;
        image = GetComponent<Image>();
        bossControl = GameObject.Find("Boss").GetComponent<BossControl>();
    }

    public void SetMaxBossHp(float value)
    {
        maxBossHp = value;
        UpdateBossGage();
    }
    public float GetMaxBossHp()
    {
        return maxBossHp;
    }

    public void SetBossHp(float value)
    {
        bossHp = value;
        UpdateBossGage();
    }
    public float GetBossHp()
    {
        return bossHp;
    }

    public float GetBossHpPercentage()
    {
        return bossHp / maxBossHp;
    }

    public void DamageBoss(float value)
    {
        // Hits are ignored entirely while the boss is invisible, so HP and the fill stay as they
        // are.
        if (!bossControl.isInvisible)
        {
            bossHp -= value;
            // Only a strictly negative result triggers the next magia; the coroutines run on this
            // component, not on BossControl.
            if (bossHp < 0.0f)
            {
                bossHp = 0.0f;

                bossControl.DecrementMagia();

                StartCoroutine(bossControl.NextMagia());

                StartCoroutine(bossControl.DoInvisible(4.0f));

            }
            UpdateBossGage();
        }
    }
    void UpdateBossGage()
    {
        // Example: 1500 of 3000 gives 0.5, a half-filled gauge.
        float per = bossHp / maxBossHp;
        if (per < 0) per = 0;
        image.fillAmount = per;
    }
}
