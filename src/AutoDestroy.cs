using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDestroy : MonoBehaviour {

    public float destroyTime;

    // Start is called before the first frame update
    void Start() {
        // Runs once per instance; destroyTime is in seconds, and zero or negative destroys on the
        // next frame.
        StartCoroutine(AutoDestroyObject());
    }

    // 指定時間が経過したらオブジェクトを破棄
    IEnumerator AutoDestroyObject() {
        // Waits in scaled time, so a timeScale of zero holds the object alive.
        yield return new WaitForSeconds(destroyTime);
        Destroy(this.gameObject);
    }

}
