using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager instance;

    public bool soundEnabled = true;
    public AudioSource audioSource;

    // Made once on the title scene and kept across scenes; a later copy removes itself.
    void Awake() {
        if(instance != null) {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayClipButton() {
        if(soundEnabled) {
            audioSource.Play();
        }
    }
}
