/*
 * Runs a boss's sequence of attack phases. Each phase is a component whose type name is "Magia_"
 * plus curMagiaNum; it is added at runtime and removed when the phase ends. The class also builds
 * the row of phase icons and counts the phases left, starting the clear flow when none remain.
 * After a spell phase it swaps the standing image and waits for a break animation. During timed
 * invincibility it blinks the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossControl : MonoBehaviour {
    
    public Image image;
    public bool isInvisible;
    public int curMagiaNum;
    public bool isSpellMagia;
    //魔法アイコンのプレハブ
    private GameObject MagiaIconPrefab;

    //魔法アイコンのCanvas
    private GameObject MagiaPlateCanvas;
    private Image bossImage;
    private CaractorBreakControl caractorBreakControl;

    /// <summary>
    /// Phases still to beat; DecrementMagia starts the clear flow once this reaches zero or below.
    /// </summary>
    private int magia;
    /// <summary>
    /// Counts finished spell phases and picks the standing image, so the first gives standing_1.
    /// </summary>
    private int useSpellMagia;

    // Start is called before the first frame update
    void Start() {
        isInvisible = false;
        useSpellMagia = 0;
        MagiaIconPrefab = Resources.Load<GameObject>("Prefabs/Stage/MagiaIcon");
        MagiaPlateCanvas = GameObject.Find("MagiaPlate");
        bossImage = GameObject.Find("Boss/Image").GetComponent<Image>();
        caractorBreakControl = GameObject.Find("Caractor").GetComponent<CaractorBreakControl>();
    }

    /// <summary>
    /// Player ids other than 4 get seven icons, created from index 6 down to 0, with spell phases
    /// 6, 3 and 1 tinted red. For player 4 nothing is created and magia stays 0, so the first
    /// DecrementMagia already drops it to -1 and clears.
    /// </summary>
    public void InitMagiaIcon(int playerId) {
        if (playerId != 4) {
            magia = 7;
            SetMagiaIcon(true, 6);
            SetMagiaIcon(false, 5);
            SetMagiaIcon(false, 4);
            SetMagiaIcon(true, 3);
            SetMagiaIcon(false, 2);
            SetMagiaIcon(true, 1);
            SetMagiaIcon(false, 0);
        }
    }

    /// <summary>
    /// Fades out the icon named after the current phase number, so it must run before curMagiaNum
    /// moves on.
    /// </summary>
    public void DecrementMagia() {
        GlobalMethod.global.DeleteMagiaIcon(curMagiaNum);
        magia--;
        if (magia <= 0) {
            this.gameObject.AddComponent<GenerateDeathEffect>();
            StartCoroutine(GlobalMethod.global.Clear());
        }
    }

    /// <summary>
    /// The break animation must finish before the old phase is removed and the next one is added.
    /// The ending phase is still named by curMagiaNum when Destroy runs, and only then is the
    /// number incremented.
    /// </summary>
    public IEnumerator NextMagia() {
        if (isSpellMagia) {
            GlobalMethod.global.CallBreakSE();
            useSpellMagia ++;
            bossImage.sprite = Resources.Load<Sprite>("Images/Standing/standing_" + useSpellMagia);
            yield return StartCoroutine(caractorBreakControl.Break(useSpellMagia));
        }

        Destroy(GetComponent(System.Type.GetType("Magia_" + curMagiaNum)));
        curMagiaNum++;
        InitMagia();
    }

    public void InitMagia() {
        GlobalMethod.global.ClearBossBulletsLayerCanvas();
        this.gameObject.AddComponent(System.Type.GetType("Magia_" + curMagiaNum));
    }

    //n秒間無敵状態にする
    public IEnumerator DoInvisible(float value) {
        isInvisible = true;
        float invisibleTime = Time.time + value;
        bool isIndicate = false;
        while(Time.time < invisibleTime) {
            if (isIndicate) {
                image.color = new Color(1, 1, 1, 1);
            } else{
                image.color = new Color(1, 1, 1, 0);
            }
            isIndicate = !isIndicate;
            yield return new WaitForSeconds(0.1f);
        }
        image.color = new Color(1, 1, 1, 1);
        isInvisible = false;
    }
    
    private void SetMagiaIcon(bool isSpellMagia, int index) {
        // The child count is read before Instantiate, so it gives the new icon's position in the
        // plate: 0 for the first icon, 6 for the seventh.
        int numOfMagiaIconInCanvas = MagiaPlateCanvas.transform.childCount;
        GameObject magiaIcon = Instantiate(MagiaIconPrefab, Vector3.zero, Quaternion.identity, MagiaPlateCanvas.transform);
        magiaIcon.name = "MagiaIcon_" + index.ToString();
        MagiaIconControl magiaIconControl = magiaIcon.GetComponent<MagiaIconControl>();
        magiaIconControl.SetNumberOfMagiaIcon(numOfMagiaIconInCanvas);
        StartCoroutine(magiaIconControl.MagiaIconEffect());
        if (isSpellMagia) {
            magiaIcon.GetComponent<Image>().color = new Color(1f, 100f / 255f, 100f / 255f);
        }
    }
}
