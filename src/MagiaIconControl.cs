/*
 * Animates one magia icon, laid out rightward from the origin. SetNumberOfMagiaIcon must be called
 * before MagiaIconEffect, which puts icon n at x = 50*n, waits n*0.2 seconds and grows it from 0.1
 * to 1. So icon 2 sits at x = 100 and starts after 0.4 seconds. DeleteIcon blinks it for 2 seconds
 * and destroys it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MagiaIconControl : MonoBehaviour
{
    private int numberOfMagiaIcon;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void SetNumberOfMagiaIcon(int num)
    {
        numberOfMagiaIcon = num;
    }

    public IEnumerator MagiaIconEffect()
    {
        float scale = 0.1f;
        float startTime = Time.time + numberOfMagiaIcon * 0.2f;
        transform.localPosition = new Vector3(numberOfMagiaIcon * 50, 0, 0);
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
        // The icon keeps its own RGB, so only alpha blinks.
        Color original = image.color;
        while (Time.time < invisibleTime)
        {
            if (isIndicate) image.color = new Color(original.r, original.g, original.b, 1f);
            else image.color = new Color(original.r, original.g, original.b, 0f);
            isIndicate = !isIndicate;
            yield return new WaitForSeconds(0.1f);
        }

        Destroy(gameObject);

    }
}
