using UnityEngine;
using UnityEngine.UI;

/// <summary> SE制御
 /// SEを流す
 /// </summary>
public class SEControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Stored volume is scaled by 0.1, so a stored 5 gives an AudioSource volume of 0.5.
        GetComponent<AudioSource>().volume = GlobalMethod.global.GetSEVolume() * 0.1f;

        // AudioSourceを再生
        GetComponent<AudioSource>().Play();
    }
}
