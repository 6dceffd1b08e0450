/*
 * Returns from a stage to GameHomeScene by handing a fade speed of 3 and the StageCanvas transform
 * to GlobalMethod.MoveToNextScene inside a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class OnClickStageBackHomeButton : MonoBehaviour
{
    /// <summary>
    /// This is a public field, so it is assigned in the Unity inspector. It must be set before
    /// OnClickHomeButton is called.
    /// </summary>
    public GameObject StageCanvas;
    private const float FEED_SPEED = 3;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnClickHomeButton()
    {
        StartCoroutine(MoveToNextScene("GameHomeScene"));
    }

    IEnumerator MoveToNextScene(string sceneName)
    {
        // The transition runs inside a coroutine started on this component, so the component must
        // stay active until the transition completes.
        yield return GlobalMethod.global.MoveToNextScene(FEED_SPEED, StageCanvas.transform, sceneName);
    }
}
