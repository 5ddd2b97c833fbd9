/*
 * Drives the in-game HUD and its overlays. Callers push speed, distance, score, high-speed time
 * and close-call values into the Update methods, which format them for display. Pause and resume
 * go through GameController.SetPaused, and resume is delayed by a 3-2-1-GO countdown coroutine.
 * ShowGameOverWindow fills the results panel and hides the HUD and the control overlays. The
 * rate-us buttons record the player's choice through GameData or NumPlaysData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// ExecuteInEditMode also runs Awake and Start in the editor, so Start's panel resets show there
/// too.
/// </summary>
[ExecuteInEditMode]
public class UIManager : MonoBehaviour {

    public static UIManager instance;

    [Header("Data")]
    public GameObject objDataPanel;
    public Text textScore;
    public Text textSpeed;
    public Text textDistance;

    [Header("High Speed and combos")]
	public GameObject objHighSpeed;
	public Text textHighSpeed;
	public Text textCloseCallPoints;

    public RectTransform transformCloseCallPoints;

    public GameObject objCloseCallCombo;
    public Text textCloseCallCombo;

    [Header("Control")]
    public GameObject objControlTilt;
    public GameObject objControlTouch;

    [Header("GameOver")]
    public GameObject objGameOver;
    public Text textTotalScore;
    public Text textTotalDistance;
    public Text textTotalCloseCalls;
    public Text textTotalHighSpeed;
    public Text textTotalCash;
	public Text textCashDistance;
	public Text textCashCloseCalls;
	public Text textCashHighSpeed;
	public Text textCurrentCash;
	
	
	
	
	[Header("Pause")]
	public GameObject objPause;
	public Text textResumeCooldown;
	
    [Header("Loading")]
    public GameObject loadingPanel;

    [Header("Rate Us Dialog")]
    public GameObject rateUsDialog;
    public Text textRateUs;
	
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	void Start() {
		objDataPanel.SetActive(true);
		objPause.SetActive(false);
		objGameOver.SetActive(false);
		objHighSpeed.SetActive(false);
		objCloseCallCombo.SetActive(false);
		textCloseCallPoints.text = string.Empty;
		textResumeCooldown.text = string.Empty;

        // Builds a two-line rate prompt from the product name in upper case.
        textRateUs.text = "IF YOU LIKE " + Application.productName.ToUpperInvariant() + "\r\nPLEASE RATE US ON THE STORE!";

    }

    public void ButtonPauseClick() {
		GameController.instance.SetPaused(true);
		SoundManager.instance.PlayClipButton();
		objPause.SetActive(true);
		// The data panel is hidden while paused and comes back in ButtonResumeClick.
		objDataPanel.SetActive(false);
	}

    public void ButtonRestartClick() {
		SoundManager.instance.PlayClipButton();
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ButtonResumeClick() {
		SoundManager.instance.PlayClipButton();

		objPause.SetActive(false);
		objDataPanel.SetActive(true);

		// The game stays paused until the countdown reaches GO!, so resuming is not immediate.
		ShowResumeCountDown();
	}

    public void ShowResumeCountDown() {
		StartCoroutine("ResumeGame");
	}

    IEnumerator ResumeGame() {
		// The timer counts down from 2 seconds. 3 shows until 1.5, 2 until 1, and 1 until 0.5;
		// then GO! shows and the game unpauses. The text clears once the timer drops below 0.
		float timer = 2F;

		textResumeCooldown.text = "3";

		while(timer >= 0) {
			timer -= Time.deltaTime;

			if(timer <= 0.5F) {
				textResumeCooldown.text = "GO!";
                // The GO! branch runs on every frame of the last half second, so the state check
                // keeps the unpause to a single call.
                if(GameController.instance.gameState == GameController.GameState.Paused) {
                    GameController.instance.SetPaused(false);
                }
            } else if (timer <= 1F) {
				textResumeCooldown.text = "1";
			} else if (timer <= 1.5F) {
				textResumeCooldown.text = "2";
			}
			
			yield return 0;
		}

		textResumeCooldown.text = string.Empty;
	}

	public void ButtonExitClick() {
		SoundManager.instance.PlayClipButton();
        loadingPanel.SetActive(true);
        // Build index 0 is the first scene in the build settings.
        SceneManager.LoadScene(0);

    }


	public void UpdateSpeed(float speed) {
		// Speed arrives in m/s; 25 m/s shows as 90 km/h.
		textSpeed.text = Mathf.RoundToInt(speed * 3.6F) + " km/h";
	}
	
	public void UpdateDistance(float distance) {
		// Converts metres to kilometres with the F format's two decimals: 12345 shows as 12.35 km.
		textDistance.text = (distance / 1000F).ToString ("F") + " km";
		
	}
	
	public void UpdateScore(float score) {
		textScore.text = Mathf.RoundToInt(score).ToString();
	}
	
	public void UpdateHighSpeedTime(float timeOnHighSpeed) {		
		// Zero or negative time hides the banner; the activeSelf check avoids reactivating it
		// every frame.
		if(timeOnHighSpeed > 0) {
			
			if(!objHighSpeed.activeSelf) {
				objHighSpeed.SetActive(true);
			}
			
			textHighSpeed.text = timeOnHighSpeed.ToString("F");
		} else {
			objHighSpeed.SetActive(false);
		}
	}
	
	public void UpdateCloseCall(int points) {
		if(points > 0) {
			// A new close call stops any popup still animating and starts it again.
			StopCoroutine("CloseCall");
			StartCoroutine("CloseCall", points);
			textCloseCallPoints.text = "+" + points;
		} else {
			textCloseCallPoints.text = string.Empty;
		}
	}
	
	public void UpdateCloseCallCombo(int combo) {
		
		// The combo counter appears only from 2 upward; 0 or 1 hides it.
		if(combo > 1) {
			if(!objCloseCallCombo.activeSelf) {
				objCloseCallCombo.SetActive(true);
			}
			
			textCloseCallCombo.text = combo.ToString();
		} else {
			objCloseCallCombo.SetActive(false);
		}
	}
	

	
	IEnumerator CloseCall(int points) {
		
		// The popup lasts about 0.4 seconds. At 60 frames per second it rises for roughly 25
		// frames, but its alpha reaches 0 or below after 9 frames.
		float timer = 0.4F;
		
		// Color channels range from 0 to 1: the points start opaque and fade by 30/255 a frame.
		textCloseCallPoints.color =  new Color(textCloseCallPoints.color.r, textCloseCallPoints.color.g, textCloseCallPoints.color.b, 1);
		transformCloseCallPoints.localPosition = new Vector3(0, 0, 0);
		textCloseCallPoints.text = "+" + points;
		
		while(timer >= 0) {
			timer -= Time.deltaTime;
			
			// The rise is 1 unit per frame, not per second, so its height depends on the frame
			// rate.
			transformCloseCallPoints.localPosition = new Vector3(0, transformCloseCallPoints.localPosition.y + 1f, 0);
			
			textCloseCallPoints.color =  new Color(textCloseCallPoints.color.r, textCloseCallPoints.color.g, textCloseCallPoints.color.b, textCloseCallPoints.color.a - 30F / 255F);
			
			yield return 0;
		}
		
		// Text, alpha and position are reset so the next popup starts from the same state.
		textCloseCallPoints.text = string.Empty;
		textCloseCallPoints.color =  new Color(textCloseCallPoints.color.r, textCloseCallPoints.color.g, textCloseCallPoints.color.b, 1);
		transformCloseCallPoints.localPosition = new Vector3(0, 0, 0);
	}
	
	public void SetControlTypeToTilt() {
		objControlTilt.SetActive(true);
		objControlTouch.SetActive(false);
	}
	
	public void SetControlTypeToTouch() {
		objControlTilt.SetActive(false);
		objControlTouch.SetActive(true);
	}
	
	
	/// <summary>
	/// Distance is shown in kilometres with two decimals. The cash fields use n0 group separators,
	/// so 12500 shows as 12,500 in an English culture.
	/// </summary>
	public void ShowGameOverWindow(float totalScore, 
								   float totalDistance, 
	                               int totalCloseCalls, 
	                               float totalHighSpeed, 
	                               int cashDistance, 
                                   int cashCloseCalls, 
                                   int cashHighSpeed,
								   int totalCash, 
	                               int currentCash) {

		textTotalScore.text = Mathf.RoundToInt(totalScore).ToString();
		textTotalDistance.text = (totalDistance / 1000F).ToString("F");
		
		textTotalCloseCalls.text = totalCloseCalls.ToString();
		textTotalHighSpeed.text = totalHighSpeed.ToString("F");
		
		textCashDistance.text = cashDistance.ToString("n0");
		textCashCloseCalls.text = cashCloseCalls.ToString("n0");
		textCashHighSpeed.text = cashHighSpeed.ToString("n0");
		textTotalCash.text = totalCash.ToString("n0");
		textCurrentCash.text = currentCash.ToString("n0");
		objGameOver.SetActive(true);
		objDataPanel.SetActive(false);
		// Both control overlays are hidden, whichever control type was active.
		objControlTilt.SetActive(false);
		objControlTouch.SetActive(false);
	}


    public void ShowRateUsDialog() {
        rateUsDialog.SetActive(true);
    }

    public void ButtonYesRateUs() {
        rateUsDialog.SetActive(false);

        // Yes and No both store false through SetShowRateUsDialog; Maybe instead resets
        // NumPlaysData's day count.
        GameData.SetShowRateUsDialog(false);
        // Opens the game's store listing through its market URL.
        Application.OpenURL("market://details?id=com.dordalix.HighwayCityTrafficRacerRacing");
    }


    public void ButtonMaybeRateUs() {
        rateUsDialog.SetActive(false);

        NumPlaysData.instance.ResetNumDays();
    }

    public void ButtonNoRateUs() {
        rateUsDialog.SetActive(false);

        GameData.SetShowRateUsDialog(false);
    }

}
