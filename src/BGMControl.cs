/*
 * Keeps one music player that survives scene loads. It loads clips by name from the BGM resources
 * folder and multiplies the stored volume by 0.1 before applying it.
 */
using UnityEngine;

public class BGMControl : MonoBehaviour {

    public static BGMControl global;
    private AudioSource audioSource;

    void Awake() {
        // The first instance becomes the shared one and is kept across scene loads. Any later copy
        // destroys itself, so only one music source plays.
        if (global == null) {
            global = this;
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start() {
            audioSource = GetComponent<AudioSource>();
    }

    //BGMの中身を変更
    public void SetAudioClip(string bgmName){
         AudioClip audioClip = Resources.Load<AudioClip>("BGM/" + bgmName);
         if (audioClip != null){
            audioSource.clip = audioClip;
         } else {
            Debug.LogError("BGM resources is not Found");
         }
    }
    //BGMをスタートさせる
    public void StartBGM(){
        audioSource.volume = GlobalMethod.global.GetBGMVolume() * 0.1f;
        audioSource.Play();
    }

    public void StopBGM() {
        audioSource.Stop();
    }

    public void OnChangeVolume(float volume) {
        audioSource.volume = volume * 0.1f;
    }
}
