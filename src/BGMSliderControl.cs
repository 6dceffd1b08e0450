/*
 * Binds a UI slider to the music volume. The slider starts at the stored volume, then every frame
 * pushes its value to the BGMControl object found by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BGMSliderControl : MonoBehaviour {

    private BGMControl bgmControl;

    void Awake() {
        this.GetComponent<Slider>().value = GlobalMethod.global.GetBGMVolume();

        bgmControl = GameObject.Find("BGMControl").GetComponent<BGMControl>();
        StartCoroutine(ChangeVolume());
    }

    private IEnumerator ChangeVolume() {
        while (true) {
            bgmControl.OnChangeVolume(this.GetComponent<Slider>().value);
            yield return null;
        }
    }
}
