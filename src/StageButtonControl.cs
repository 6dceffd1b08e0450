/*
 * Drives character selection on the home screen. A start button remembers the player id and opens
 * its confirm panel, cancel hides that panel, and OK stores the id in GlobalMethod and fades to
 * the Stage scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageButtonControl : MonoBehaviour {

    private const float FEED_SPEED = 3;
    public GameObject GameHomeCanvas;
    public GameObject[] DicidePanels;

    private int selectPlayerId;

    /// <summary>
    /// The id indexes DicidePanels, so each button's id must fall within that array.
    /// </summary>
    public void OnClickStartButton(int playerId) {
        GlobalMethod.global.CallDecideSE();
        this.selectPlayerId = playerId;
        DicidePanels[selectPlayerId].SetActive(true);
    }
    public void OnClickCancelButton() {
        GlobalMethod.global.CallCancelSE();
        DicidePanels[selectPlayerId].SetActive(false);
        
    }

    public void OnClickOkButton() {
        GlobalMethod.global.CallDecideSE();
        GlobalMethod.global.SetSelectPlayerId(selectPlayerId);
        StartCoroutine(MoveToNextScene("Stage"));
    }

    // 次の画面へ遷移する
    IEnumerator MoveToNextScene(string sceneName) {
        yield return GlobalMethod.global.MoveToNextScene(FEED_SPEED, GameHomeCanvas.transform, sceneName);
    }
}
