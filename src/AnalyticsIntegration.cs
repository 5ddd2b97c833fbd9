/*
 * Keeps one analytics object for the whole run and sends three custom events, each carrying one
 * named value.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class AnalyticsIntegration : MonoBehaviour {

    /// <summary>
    /// Points to the first copy; later copies destroy themselves before they could assign it.
    /// </summary>
    public static AnalyticsIntegration instance;

    // Made once on the title scene and kept across scenes; a later copy removes itself.
    void Awake() {
        if(instance != null) {
            // Destroying the whole object also removes any other scripts on it.
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void EventGetCashRewardedVideoPushed(bool pushed) {
        Analytics.CustomEvent("GetCashRewardedVideoPushed", new Dictionary<string, object> { { "pushed", pushed } });
    }

    public void EventCarPurchased(string carName) {
        Analytics.CustomEvent("CarPurchased", new Dictionary<string, object> { { "car", carName } });
    }

    public void EventLocationPurchased(string locationName) {
        Analytics.CustomEvent("LocationPurchased", new Dictionary<string, object> { { "location", locationName } });
    }
}
