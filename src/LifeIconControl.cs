/*
 * Animates one life icon. LifeIconEffect places icon num at x = -50*num, so icon 2 sits at -100,
 * and pops it in after num*0.2 seconds. DeleteIcon blinks it out and destroys it. Callers run both
 * as coroutines.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LifeIconControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    public IEnumerator LifeIconEffect(int num)
    {
        float scale = 0.1f;
        float startTime = Time.time + num * 0.2f;
        transform.localPosition = new Vector3(num * -50, 0, 0);
        // Scale grows 0.1, 0.15, ... by 0.05 per frame, and the final line sets exactly 1.
        while (scale <= 1.0f)
        {
            if (Time.time > startTime)
            {
                transform.localScale = new Vector3(scale, scale, scale);
                scale += 0.05f;
            }
            yield return null;
        }
        transform.localScale = new Vector3(1, 1, 1);
    }

    public IEnumerator DeleteIcon()
    {
        Image image = GetComponent<Image>();
        float invisibleTime = Time.time + 2;
        bool isIndicate = false;
        while (Time.time < invisibleTime)
        {
            // The blink forces the icon black whatever its earlier color, toggling every 0.1
            // seconds for 2 seconds.
            if (isIndicate) image.color = new Color(0f, 0f, 0f, 1f);
            else image.color = new Color(0f, 0f, 0f, 0f);
            isIndicate = !isIndicate;
            yield return new WaitForSeconds(0.1f);
        }

        Destroy(gameObject);

    }

}
