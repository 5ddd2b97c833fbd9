/*
 * Runs the settings screen. Start loads the saved sound, music, control type and volume values
 * from GameData into the toggles, sliders and label. It also applies them to SoundManager and
 * MusicSoundManager when those exist. The UI callbacks then write each change to GameData and
 * straight to the matching audio source. The open and close buttons swap between the game UI
 * canvas and the settings canvas. The sign-in label follows Social.localUser.authenticated and is
 * refreshed each time settings open.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ExecuteInEditMode makes Awake and Start also run in the editor, so the canvas swap in Start
/// applies while editing too.
/// </summary>
[ExecuteInEditMode]
public class Settings : MonoBehaviour {
	
	public static Settings instance;
	
	public GameObject uiCanvas;
	public GameObject settingsCanvas;
	
	
	// SOUND
	bool soundEnabled;
	float soundVolume;
	public Toggle toogleSound;
	public Slider sliderSound;
	
	
	// MUSIC
	bool musicEnabled;
	float musicVolume;
	public Toggle toogleMusic;
	public Slider sliderMusic;
	
	// CONTROL TYPE	
	CarControl.ControlType controlType;
	public Text labelControl;

	// GAME SERVICES
	public Text txtGoogleSignIn;
	public GameObject btnSignIn;
	string textSignIn = "SIGN-IN";
	string textSignOut = "SIGN-OUT";

	void Awake() {
	instance = this;
	}
	
	
	// Use this for initialization
	void Start () {
		
		uiCanvas.SetActive(true);
		settingsCanvas.SetActive(false);
		
		soundEnabled = GameData.GetSound();
		
		toogleSound.isOn = soundEnabled;
		
		
		soundVolume = GameData.GetSoundVolume();
		sliderSound.value = soundVolume;
		
		// Start tolerates missing audio managers, but the change handlers below reach them without
		// this check.
		if(SoundManager.instance != null) {
			SoundManager.instance.soundEnabled = soundEnabled;
			// Turning sound off mutes the source rather than changing its volume, so the saved
			// volume stays in place.
			SoundManager.instance.audioSource.mute = !soundEnabled;
			SoundManager.instance.audioSource.volume = soundVolume;
		}
		
		
		musicEnabled = GameData.GetMusic();
		
		toogleMusic.isOn = musicEnabled;
		
		musicVolume = GameData.GetMusicVolume();
		sliderMusic.value = musicVolume;		
		
		if(MusicSoundManager.instance != null) {
			MusicSoundManager.instance.musicEnabled = musicEnabled;
			MusicSoundManager.instance.audioSource.mute = !musicEnabled;
			MusicSoundManager.instance.audioSource.volume = musicVolume;
		}
		
		
		controlType = GameData.GetControlType();
        labelControl.text = controlType.ToString();

		btnSignIn.SetActive(true);
		SetGoogleAuthenticatedStatus();

	} // START
	
	public void ButtonCloseClick() {
		SoundManager.instance.PlayClipButton();
		
		uiCanvas.SetActive(true);
		settingsCanvas.SetActive(false);
		
	}
	
	
	public void ButtonSettingsClick() {
		SoundManager.instance.PlayClipButton();
		
		settingsCanvas.SetActive(true);
		uiCanvas.SetActive(false);
		
		SetGoogleAuthenticatedStatus();
	}


	public void ButtonSignInClick() {
		// Signs out when a user is authenticated and signs in otherwise; the label changes only
		// through SetGoogleAuthenticatedStatus, not here.
		if(Social.localUser.authenticated) {
			GameServicesManager.SignOut();
		} else {
			GameServicesManager.SignIn();
		}
	}

	public void ButtonLeaderboardClick() {
		GameServicesManager.ShowLeaderboardUI();
	}

	public void ButtonAchievementsClick() {
		GameServicesManager.ShowAchievementsUI();
	}
	
	
	public void SetSoundStatus() {
		
		if(toogleSound.isOn) {
			soundEnabled = true;
		} else {
			soundEnabled = false;
		}
		
		GameData.SetSound(soundEnabled);
		
		SoundManager.instance.soundEnabled = soundEnabled;
		SoundManager.instance.audioSource.mute = !soundEnabled;
		
	}
	
	public void SetSoundVolume() {
		
		// Each slider change saves the value and applies it at once.
		soundVolume = sliderSound.value;
		GameData.SetSoundVolume(soundVolume);
		SoundManager.instance.audioSource.volume = soundVolume;
	}
	
	public void SetMusicStatus() {
		
		if(toogleMusic.isOn) {
			musicEnabled = true;
		} else {
			musicEnabled = false;
		}
		
		GameData.SetMusic(musicEnabled);
		
		MusicSoundManager.instance.musicEnabled = musicEnabled;
		MusicSoundManager.instance.audioSource.mute = !musicEnabled;
		
	}

	public void SetMusicVolume() {
		
		
		musicVolume = sliderMusic.value;
		GameData.SetMusicVolume(musicVolume);
		MusicSoundManager.instance.audioSource.volume = musicVolume;
	}
	

	public void SetGoogleAuthenticatedStatus() {
		if(Social.localUser.authenticated) {
			txtGoogleSignIn.text = textSignOut;
		} else {
			txtGoogleSignIn.text = textSignIn;
		}
	}


	public void SetControlType() {
		// Flips between Tilt and Touch; any other value is left as it is but still saved.
		if(controlType == CarControl.ControlType.Tilt) {
			controlType = CarControl.ControlType.Touch;
		} else if(controlType == CarControl.ControlType.Touch) {
			controlType = CarControl.ControlType.Tilt;
		}
		
		GameData.SetControlType(controlType);

        labelControl.text = controlType.ToString();
		
	}
	
	
}
