using UnityEngine;

/// <summary>
 /// タイトルシーンのメインプログラム
 /// </summary>
public class TitleControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // GlobalScriptのAudioClipをセット
        GlobalMethod.global.SetAudioClip("title");

        // Clip is set first so the title music is what starts.
        GlobalMethod.global.StartBGM();
    }
}
