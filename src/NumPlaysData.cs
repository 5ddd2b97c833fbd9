using UnityEngine;

public class NumPlaysData : MonoBehaviour {

    public static NumPlaysData instance;

    void Awake() {
        instance = this;
    }

    // The rate-us prompt counts plays from here again.
    public void ResetNumDays() {
        PlayerPrefs.SetInt("NumPlays", 0);
    }
}
