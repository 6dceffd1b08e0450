/*
 * Handles gallery picks: a click plays the decide sound and fades the gallery canvas out into
 * "CGScene_" plus the picked id, so id 2 opens CGScene_2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GalleyCanvasControl : MonoBehaviour {


    public void OnClickImage(int id) {
        GlobalMethod.global.CallDecideSE();
        StartCoroutine(GoToCG(id));
    }

    private IEnumerator GoToCG(int id) {
        GameObject galleryCanvas = GameObject.Find("GalleryCanvas");
        yield return GlobalMethod.global.MoveToNextScene(5, galleryCanvas.transform, "CGScene_" + id);
    }
}
