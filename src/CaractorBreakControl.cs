/*
 * Loads standing_<imageIndex> into this Image and blinks it for one second. It toggles between
 * transparent and opaque every 0.1 seconds, starting transparent, and ends opaque. Callers must
 * run Break as a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CaractorBreakControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    public IEnumerator Break(int imageIndex)
    {
        float endTime = Time.time + 1.0f;

        bool isIndicate = false;

        Image image = GetComponent<Image>();
        image.sprite = Resources.Load<Sprite>("Images/Standing/standing_" + imageIndex);

        while (Time.time < endTime)
        {
            if (isIndicate) image.color = new Color(1, 1, 1, 1f);
            else image.color = new Color(1, 1, 1, 0f);

            isIndicate = !isIndicate;
            yield return new WaitForSeconds(0.1f);
        }
        

        image.color = new Color(1, 1, 1, 1f);
    }

}
