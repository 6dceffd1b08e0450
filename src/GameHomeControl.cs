using UnityEngine;

public class GameHomeControl : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        // Resets and restarts the music on every visit to the home screen.
        GlobalMethod.global.SetAudioClip("home");
        GlobalMethod.global.StartBGM();
    }
}
