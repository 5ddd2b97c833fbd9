/*
 * Each new copy replaces the static instance, and Play starts its assigned audio source.
 */
using UnityEngine;

public class PlayerSoundManager : MonoBehaviour {

    public static PlayerSoundManager instance;

    public AudioSource audioSource;

    void Awake() {
        instance = this;
    }

    public void Play() {
        audioSource.Play();
    }
}
