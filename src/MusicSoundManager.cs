using UnityEngine;

public class MusicSoundManager : MonoBehaviour {

    public static MusicSoundManager instance;

    public bool musicEnabled = true;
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

    void Start() {
        Play();
    }

    public void Play() {
        audioSource.Play();
    }
}
