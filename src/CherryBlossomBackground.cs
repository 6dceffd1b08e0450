/*
 * Fades in a black backdrop and a white-tinted cherry image together when a caller runs Append as
 * a coroutine. Alpha rises by 2/255 per frame for 100 frames and stops at 198/255, about 0.78.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CherryBlossomBackground : MonoBehaviour
{
    public GameObject BackgroundObject;
    public GameObject CherryObject;
    private Image background;
    private Image cherry;

    public IEnumerator Append()
    {
        background = BackgroundObject.GetComponent<Image>();
        cherry = CherryObject.GetComponent<Image>();

        float alfa = 0;
        while (alfa < 200)
        {
            background.color = new Color(0, 0, 0, alfa / 255);
            cherry.color = new Color(1, 1, 1, alfa / 255);
            alfa += 2;
            yield return null;
        }
        
    }

}
