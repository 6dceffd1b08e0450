/*
 * Handles the title screen's buttons. Each plays a decide or cancel sound effect through
 * GlobalMethod.global first. Start and Gallery then fade TitleCanvas out into their scene, Config
 * and Back swap which of TitleCanvas and ConfigCanvas is active, and End quits the application.
 * Back also stores the two slider volumes in GlobalMethod.global.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>タイトルシーンにあるボタンのクリック</summary>
public class OnClickButtonControl : MonoBehaviour
{
    public GameObject TitleCanvas;  // TitleCanvasオブジェクト
    public GameObject ConfigCanvas; // ConfigCanvasオブジェクト

    /// <summary>
    /// Passed as the fade speed to GlobalMethod.global.MoveToNextScene for both scene changes
    /// started here.
    /// </summary>
    private const float FEED_SPEED = 3.0f; // フェードインアウトのスピード

    /** スタートボタンがクリックされたときの処理
     * Titleのスタートボタンを直接設定する
     */
    public void OnClickStartButton()
    {
        // クリック音再生
        GlobalMethod.global.CallDecideSE();

        StartCoroutine(MoveToNextScene("GameHomeScene"));
    }

    /** ギャラリーボタンがクリックされたときの処理
     * Titleのギャラリーボタンを直接設定する
     */
    public void OnClickGalleryButton()
    {
        // クリック音再生
        GlobalMethod.global.CallDecideSE();

        StartCoroutine(MoveToNextScene("GalleryScene"));
    }

    /** オプションボタンがクリックされたときの処理
     * Titleのオプションボタンを直接設定する
     */
    public void OnClickConfigButton()
    {
        // クリック音再生
        GlobalMethod.global.CallDecideSE();

        // Only the active flags change, so the title screen's objects keep their state for when
        // Back reactivates it.
        TitleCanvas.SetActive(false);
        ConfigCanvas.SetActive(true);
    }

    ///<summary> OnClickEndButton
     /// ゲーム終了ボタンがクリックされたときの処理
     ///</summary>
    public void OnClickEndButton()
    {
        // クリック音再生
        GlobalMethod.global.CallCancelSE();

        // ゲーム終了
        Application.Quit();
    }

    /** 戻るボタンがクリックされたときの処理
     * AudioSliderの値を取得し、GlobalMethod.globalに保存
     * 前の画面に遷移する
     */
    public void OnClickBackButton()
    {
        // クリック音再生
        GlobalMethod.global.CallCancelSE();

        // BGMとSEの値を取得
        GlobalMethod.global.SetBGMVolume(GameObject.Find("BGMSlider").GetComponent<Slider>().value);
        GlobalMethod.global.SetSEVolume(GameObject.Find("SESlider").GetComponent<Slider>().value);

        // The canvases swap after the sliders are read because GameObject.Find only returns active
        // objects, so both sliders must still be active above.
        TitleCanvas.SetActive(true);
        ConfigCanvas.SetActive(false);
    }

    /** MoveToNextScene
     * Titleシーンから、指定のシーンへ移動する遷移処理
     */
    private IEnumerator MoveToNextScene(string sceneName)
    {
        // フェードアウトしながら、指定のシーンに遷移
        yield return GlobalMethod.global.MoveToNextScene(FEED_SPEED, TitleCanvas.transform, sceneName);
    }
}
