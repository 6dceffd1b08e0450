/*
 * A persistent singleton that other scripts reach through the static global field. It holds
 * settings (music and effect volumes, the chosen player, the play-area bounds), runs fade overlays
 * and scene changes, and forwards music calls to BGMControl. It also drives the stage: GameStart
 * wires up the boss and the life icons, and Clear or GameOver end the stage with a fade to the
 * next scene. Sound effects play by spawning prefabs from Resources. The fade prefabs are loaded
 * in Start, so fades work only once Start has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalMethod : MonoBehaviour {
    public static GlobalMethod global;
    /// <summary>
    /// Set by Clear; CGSceneControl reads it to choose where the CG scene returns to, then resets
    /// it.
    /// </summary>
    public bool gameClearFlg = false;
    /// <summary>
    /// True from GameStart until Clear.
    /// </summary>
    public bool isPlaying = false;

    //フェードプレハブのパス
    private const string FEED_IN_PREFAB_PATH = "Prefabs/CommonPrefabs/FeedInPrefab";
    private const string FEED_OUT_PREFAB_PATH = "Prefabs/CommonPrefabs/FeedOutPrefab";

    /// <summary>
    /// Both volumes default to 5, and BGMControl multiplies by 0.1, so music starts at an
    /// AudioSource volume of 0.5.
    /// </summary>
    private float bgmVolume = 5f;
    private float seVolume = 5f;

    private GameObject FeedInPrefab;
    private GameObject FeedOutPrefab;

    private GameObject LifeIconPrefab;
    private GameObject PlayerLifeCanvas;

    private BossControl bossControl;
    private BossHPGageControl bossHPGageControl;
    private int selectPlayerId;
    /// <summary>
    /// Number of life icons built by GameStart; Start sets it to 4.
    /// </summary>
    private int playerLife;

    //プレイヤーの移動可能地
    private float maxTop;
    private float maxBottom;
    private float maxLeft;
    private float maxRight;

    void Awake() {
        // The first instance becomes the shared one and is kept across scene loads; later copies
        // destroy themselves.
        if (global == null) {
            global = this;
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start() {
        playerLife = 4;
        FeedInPrefab = Resources.Load<GameObject>(FEED_IN_PREFAB_PATH);
        FeedOutPrefab = Resources.Load<GameObject>(FEED_OUT_PREFAB_PATH);
    }

    public IEnumerator FeedIn(float speed, Transform parent) {
        // The overlay is parented to the caller's transform at its position. The fade runs on this
        // object, and the overlay is removed once the fade ends.
        GameObject feedInInstance = Instantiate(FeedInPrefab, parent.position, Quaternion.identity, parent);
        FeedIn feedIn = feedInInstance.GetComponent<FeedIn>();
        Coroutine coroutine = StartCoroutine(feedIn.FeedInCoroutine(speed));
        yield return coroutine;
        Destroy(feedInInstance);
    }

    public IEnumerator FeedOut(float speed, Transform parent) {
        GameObject feedOutInstance = Instantiate(FeedOutPrefab, parent.position, Quaternion.identity, parent);
        FeedOut feedOut = feedOutInstance.GetComponent<FeedOut>();
        Coroutine coroutine = StartCoroutine(feedOut.FeedOutCoroutine(speed));
        yield return coroutine;
        Destroy(feedOutInstance);
    }

    /// <summary>
    /// The overlay is left in place, so the screen stays covered until the load replaces the scene.
    /// Music stops just before loading.
    /// </summary>
    public IEnumerator MoveToNextScene(float speed, Transform parent, string sceneName) {
        FeedOut feedOut = Instantiate(FeedOutPrefab, parent.position, Quaternion.identity, parent).GetComponent<FeedOut>();
        Coroutine coroutine = StartCoroutine(feedOut.FeedOutCoroutine(speed));
        yield return coroutine;
        StopBGM();
        SceneManager.LoadScene(sceneName);
    }

    public void SetBGMVolume(float value) {
        bgmVolume = value;
    }

    public void SetSEVolume(float value) {
        seVolume = value;
    }

    public float GetBGMVolume() {
        return bgmVolume;
    }

    public float GetSEVolume() {
        return seVolume;
    }

    //BGMの中身を変更
    public void SetAudioClip(string bgmName){
        BGMControl.global.SetAudioClip(bgmName);
    }

    //BGMをスタートさせる
    public void StartBGM(){
        BGMControl.global.StartBGM();
    }
    public void StopBGM() {
        BGMControl.global.StopBGM();
    }

    public void SetSelectPlayerId(int id) {
        selectPlayerId = id;
    }
    public int GetSelectPlayerId() {
        return selectPlayerId;
    }

    public void InitMaxPos(float top, float bottom, float left, float right) {
        maxTop = top;
        maxBottom = bottom;
        maxLeft = left;
        maxRight = right;
    }

    public float GetMaxTop() {
        return maxTop;
    }
    public float GetMaxBottom() {
        return maxBottom;
    }
    public float GetMaxLeft() {
        return maxLeft;
    }
    public float GetMaxRight() {
        return maxRight;
    }

    public Vector3 GetPlayerInitPos() {
        // Uses half of maxRight and a fifth of maxTop, ignoring maxLeft and maxBottom. For
        // example, right 800 and top 1000 give (400, 200, 0), and the boss below gets (400, 800,
        // 0).
        return new Vector3(maxRight * 1 / 2, maxTop * 1 / 5, 0);
    }
    public Vector3 GetBossInitPos() {
        return new Vector3(maxRight * 1 / 2, maxTop * 4 / 5, 0);
    }

    /// <summary>
    /// Needs scene objects named Boss, HpGage and PlayerLifePlate. curMagiaNum is set to 0 before
    /// InitMagia because that number names the first phase component, Magia_0.
    /// </summary>
    public void GameStart() {
        isPlaying = true;
        bossControl = GameObject.Find("Boss").GetComponent<BossControl>();
        bossHPGageControl = GameObject.Find("HpGage").GetComponent<BossHPGageControl>();
        bossControl.InitMagiaIcon(selectPlayerId);
        bossControl.curMagiaNum = 0;
        bossControl.InitMagia();

        LifeIconPrefab = Resources.Load<GameObject>("Prefabs/Stage/LifeIcon");
        PlayerLifeCanvas = GameObject.Find("PlayerLifePlate");

        // With four lives this builds LifeIcon_0 to LifeIcon_3; DeleteLifeIcon finds icons by
        // these names.
        for (int i = 0; i < playerLife; i++) {
            SetLifeIcon(i);
        }
    }

    private void SetLifeIcon(int index) {
        GameObject lifeIcon = Instantiate(LifeIconPrefab, Vector3.zero, Quaternion.identity, PlayerLifeCanvas.transform);
        lifeIcon.name = "LifeIcon_" + index.ToString();
        LifeIconControl lifeIconControl = lifeIcon.GetComponent<LifeIconControl>();
        StartCoroutine(lifeIconControl.LifeIconEffect(index));
    }

    public void DamageBoss(float value) {
        bossHPGageControl.DamageBoss(value);
    }

    public void DeleteMagiaIcon(int deleteIndex) {
        // A negative index is ignored. Otherwise the icon is found by the name SetMagiaIcon gave
        // it.
        if (deleteIndex >= 0) {
            MagiaIconControl magiaIconControl = GameObject.Find("MagiaIcon_" + deleteIndex.ToString()).GetComponent<MagiaIconControl>();
            StartCoroutine(magiaIconControl.DeleteIcon());
        }
    }
    public void DeleteLifeIcon(int deleteIndex) {
        if (deleteIndex >= 0) {
            LifeIconControl lifeIconControl = GameObject.Find("LifeIcon_" + deleteIndex.ToString()).GetComponent<LifeIconControl>();
            StartCoroutine(lifeIconControl.DeleteIcon());
        }
    }

    /// <summary>
    /// Each child of the layer is a depth group whose children are bullets. Each bullet's position
    /// is recorded and the bullet destroyed, and then a deletion effect is spawned at every
    /// recorded spot.
    /// </summary>
    public void ClearBossBulletsLayerCanvas() {
        GameObject bossBulletsLayer = GameObject.Find("BossBulletsLayer");
        List<Vector3> deleteBullets = new List<Vector3>();
        foreach (Transform depth in bossBulletsLayer.transform) {
            foreach (Transform bullet in depth.transform) {
                deleteBullets.Add(bullet.position);
                Destroy(bullet.gameObject);
            }
        }

        // The effects are spawned only after the loop because they go under Depth2, inside the
        // layer being walked, so they are not caught in the sweep.
        GameObject bulletDeletePrefab = Resources.Load<GameObject>("Prefabs/Stage/BulletDelete");
        GameObject parent = GameObject.Find("BossBulletsLayer/Depth2");
        foreach (Vector3 position in deleteBullets) {
            Instantiate(bulletDeletePrefab, position, Quaternion.identity, parent.transform);
        }
    }

    /// <summary>
    /// Plays the death sound, then fades out over StageCanvas and returns to the home scene.
    /// </summary>
    public IEnumerator GameOver() {
        CallPlayerDeathSE();
        GameObject canvas = GameObject.Find("StageCanvas");
        yield return MoveToNextScene(5, canvas.transform, "GameHomeScene");
    }

    public IEnumerator Clear() {
        CallBreakSE();
        isPlaying = false;
        // Waits for a Z key press or a held left mouse button before leaving the stage.
        while (!Input.GetKeyDown(KeyCode.Z) && !Input.GetMouseButton(0)) {
            yield return null;
        }
        gameClearFlg = true;
        GameObject canvas = GameObject.Find("StageCanvas");
        // Goes to the chosen player's CG scene, so player 2 opens CGScene_2; the flag set just
        // before makes that scene return home.
        yield return MoveToNextScene(5, canvas.transform, "CGScene_" + selectPlayerId.ToString());
    }

    //各種SEを鳴らすメソッド
    public void CallBossAttackSE() {
        Instantiate(Resources.Load<GameObject>("Prefabs/SE/BossAttackSE"), Vector3.zero, Quaternion.identity);
    }
    public void CallBreakSE() {
        Instantiate(Resources.Load<GameObject>("Prefabs/SE/BreakSE"), Vector3.zero, Quaternion.identity);
    }
    public void CallBurstSE() {
        Instantiate(Resources.Load<GameObject>("Prefabs/SE/BurstSE"), Vector3.zero, Quaternion.identity);
    }
    public void CallCancelSE() {
        Instantiate(Resources.Load<GameObject>("Prefabs/SE/CancelSE"), Vector3.zero, Quaternion.identity);
    }
    public void CallDecideSE() {
        Instantiate(Resources.Load<GameObject>("Prefabs/SE/DecideSE"), Vector3.zero, Quaternion.identity);
    }
    public void CallLaserSE() {
        Instantiate(Resources.Load<GameObject>("Prefabs/SE/LaserSE"), Vector3.zero, Quaternion.identity);
    }
    public void CallPlayerDamageSE() {
        Instantiate(Resources.Load<GameObject>("Prefabs/SE/PlayerDamageSE"), Vector3.zero, Quaternion.identity);
    }
    public void CallPlayerDeathSE() {
        Instantiate(Resources.Load<GameObject>("Prefabs/SE/PlayerDeathSE"), Vector3.zero, Quaternion.identity);
    }
    public void CallSakuraSE() {
        Instantiate(Resources.Load<GameObject>("Prefabs/SE/SakuraSE"), Vector3.zero, Quaternion.identity);
    }
}
