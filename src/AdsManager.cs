using Heyzap;

public static class AdsManager {

    public static void FetchIncentivizedAd() {
        HZIncentivizedAd.Fetch();
    }

    // The outcome reaches the listener set with HZIncentivizedAd.SetDisplayListener.
    public static void ShowIncentivizedAd() {
        HZIncentivizedAd.Show();
    }
}
