/*
 * Waits on the intro screen, polling each frame until Z is held. Then it deactivates this object,
 * calls GameStart once, and break ends the loop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class IntroCanvasControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(InputStartKey());
    }

    IEnumerator InputStartKey()
    {
        while (true)
        {
            if (Input.GetKey(KeyCode.Z))
            {
                gameObject.SetActive(false);
                GlobalMethod.global.GameStart();
                break;
            }

            yield return null;
        }
    }

}
