/*
 * Sets this object's Slider to the stored SE volume during Awake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary> SEスライダー制御
 /// SEの音量をスライダーで調整する
 /// </summary>
public class SESliderControl : MonoBehaviour
{
    void Awake()
    {
        // 保存されているSEの音量をスライダーに反映
        GetComponent<Slider>().value = GlobalMethod.global.GetSEVolume();
    }
}
