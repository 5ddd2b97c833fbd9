/*
 * Runs the dialog that offers cash for watching a rewarded video ad. Shop items open it with the
 * amount they lack, the Watch Video button shows the ad, and the display listener set in Start
 * grants the reward when the ad reports completion. The reward is written to GameData and
 * announced through the static UpdateCashDel event, so subscribed shop items refresh their cash
 * labels. After a completed, hidden or failed ad the button is enabled again and another ad is
 * fetched for the next tap.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class BuyCashDialog : MonoBehaviour {

    /// <summary>
    /// Set in Awake; CarToBuy and LocationToBuy reach the dialog through it to open it with their
    /// shortfall.
    /// </summary>
    public static BuyCashDialog instance;

    public delegate void DelegateUpdateCash();
    public static event DelegateUpdateCash UpdateCashDel;

    HZIncentivizedAd.AdDisplayListener incentivizedAdListener;

    public Text textCurrentCash;

    public GameObject objDialog;
    public Text textCashNeeded;
    public Text textCashReward;

    public Button btnWatchVideo;

    int currentCash;
    int cashReward = 500;

    void Awake() {
        instance = this;
    }

    void Start() {
        btnWatchVideo.interactable = true;

        // Only the three states handled below have an effect; any other state leaves the button as
        // it is.
        incentivizedAdListener = ( string adState, string adTag ) => {
            if ( adState.Equals( "incentivized_result_complete" ) ) {
                // The user has watched the entire video and should be given a reward.
                currentCash = GameData.GetCash();
                // With 1200 saved cash, a completed video leaves 1700, since cashReward is 500.
                currentCash += cashReward;
                GameData.SetCash( currentCash );
                textCurrentCash.text = currentCash.ToString();
                UpdateCashDel();

                MusicSoundManager.instance.Play();

				if(PlayerSoundManager.instance != null) {
					PlayerSoundManager.instance.Play();
				}


                btnWatchVideo.interactable = true;
                AdsManager.FetchIncentivizedAd();
            }
            else if ( adState.Equals( "hide" ) || adState.Equals( "failed" ) ) {
                // The user has not watched the video and should not be given a reward.
                MusicSoundManager.instance.Play();

				if(PlayerSoundManager.instance != null) {
					PlayerSoundManager.instance.Play();
				}

                btnWatchVideo.interactable = true;
                AdsManager.FetchIncentivizedAd();
            }
        };
        HZIncentivizedAd.SetDisplayListener( incentivizedAdListener );

        AdsManager.FetchIncentivizedAd();
        UpdateCash();
        textCashReward.text = cashReward.ToString("n0");
    }


    public void ButtonWatchVideo() {
        objDialog.SetActive( false );
        // The button stays disabled until the listener sees a complete, hide or failed state, so
        // the ad cannot be requested twice.
        btnWatchVideo.interactable = false;
        AdsManager.ShowIncentivizedAd();
        AnalyticsIntegration.instance.EventGetCashRewardedVideoPushed( true );
    }


    public void ButtonCloseDialog() {
        objDialog.SetActive( false );
    }

    public void OpenDialog( int cashNeeded ) {
        textCashNeeded.text = cashNeeded.ToString("n0");
        objDialog.SetActive( true );
    }

    void UpdateCash() {
        currentCash = GameData.GetCash();
        textCurrentCash.text = currentCash.ToString("n0");
    }
}
