/*
 * Drives the menu scenes through typed commands and direct calls. It covers navigation by buttons
 * and the back key, the exit dialog, and the settings screen's canvases, audio, control type and
 * sign-in label. Results are checked in scene objects, in saved preferences and in the captured
 * console output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {

	[Fact]
	public void ATypedSessionGoesFromTheTitleToARaceAndBack() {
		Run("click NavigationManager ButtonNextClick");
		Assert.Equal("Garage", Scene);
		Run("click NavigationManager ButtonNextClick", "click Location_City GoToScene");
		Assert.Equal("City", Scene);
		// The last four commands fail on purpose. Each failure shows up only as a line in the
		// captured output, which the asserts below read back.
		Run("click UIManager ButtonExitClick", "show", "jump", "click Settings Fly", "click Nobody ButtonCloseClick");
		Assert.Equal("Title", Scene);
		Assert.Contains("Settings/txtGoogleSignIn: text \"SIGN-IN\"", output.ToString());
		Assert.Contains("unknown command: jump", output.ToString());
		Assert.Contains("no method Fly with 0 arguments on Settings", output.ToString());
		Assert.Contains("no object Nobody", output.ToString());
	}

	[Fact]
	public void NextBackAndTheBackKeyShowTheLoadingPanelAndLoadTheirScenes() {
		Load("Locations");
		// Called directly rather than typed, so the loading panel can be seen before Program.Frame
		// lets the scene load finish.
		Get<NavigationManager>("NavigationManager").ButtonBackClick();
		Assert.True(Shown("NavigationManager/loadingPanel"));
		Program.Frame();
		Assert.Equal("Garage", Scene);
		Run("key Escape");
		Assert.Equal("Title", Scene);
		Run("click NavigationManager ButtonNextClick");
		Assert.Equal("Garage", Scene);
	}

	[Fact]
	public void BackOnTheTitleOpensTheExitDialogAndExitSendsTheAppToTheBackground() {
		Run("key Escape");
		Assert.Equal("Title", Scene);
		Assert.True(Shown("exitDialog"));
		Run("click NavigationManager CloseExitDialog");
		Assert.False(Shown("exitDialog"));
		Run("key Escape", "click NavigationManager ExitGame");
		Assert.False(Shown("exitDialog"));
		// Exiting leaves the title scene in place. The Android call that sends the app to the
		// background appears as a logged line.
		Assert.Contains("[android] com.unity3d.player.UnityPlayer.currentActivity.moveTaskToBack(True)", output.ToString());
	}

	[Fact]
	public void TheSettingsButtonsSwapTheCanvasesPlayTheButtonSoundAndRefreshTheSignInLabel() {
		// Signed in first, so opening settings must refresh the label to SIGN-OUT.
		GameServicesManager.SignIn();
		Run("click Settings ButtonSettingsClick");
		Assert.True(Shown("settingsCanvas"));
		Assert.False(Shown("uiCanvas"));
		Assert.Equal("SIGN-OUT", Text("txtGoogleSignIn"));
		Assert.Contains("[sound] SoundManager plays", output.ToString());
		Run("click Settings ButtonCloseClick");
		Assert.True(Shown("uiCanvas"));
		Assert.False(Shown("settingsCanvas"));
	}

	[Theory]
	[InlineData("Sound", "SoundManager")]
	[InlineData("Music", "MusicSoundManager")]
	public void SoundAndMusicAreSavedAppliedAndShownOnTheNextVisit(string kind, string manager) {
		// For kind "Sound" this builds "set toogleSound false", "click Settings SetSoundStatus",
		// "set sliderSound 0.3" and "click Settings SetSoundVolume". Reloading Title then checks
		// that both values come back into the toggle and the slider.
		Run("set toogle" + kind + " false", "click Settings Set" + kind + "Status", "set slider" + kind + " 0.3", "click Settings Set" + kind + "Volume");
		var source = Get<AudioSource>(manager + "/audioSource");
		Assert.True(source.mute);
		Assert.Equal(0.3f, source.volume);
		Load("Title");
		Assert.False(Get<Toggle>("toogle" + kind).isOn);
		Assert.Equal(0.3f, Get<Slider>("slider" + kind).value);
		Run("set toogle" + kind + " true", "click Settings Set" + kind + "Status");
		Assert.False(source.mute);
	}

	[Fact]
	public void TheControlTypeSwapsIsSavedAndIsReadBackOnTheNextVisit() {
		// With nothing saved the label starts at Tilt. One swap gives Touch, which survives a
		// reload. A second swap returns to Tilt, and that is checked through GameData instead of
		// the label.
		Assert.Equal("Tilt", Text("labelControl"));
		Run("click Settings SetControlType");
		Assert.Equal("Touch", Text("labelControl"));
		Load("Title");
		Assert.Equal("Touch", Text("labelControl"));
		Run("click Settings SetControlType");
		Assert.Equal(CarControl.ControlType.Tilt, GameData.GetControlType());
	}

	[Fact]
	public void TheSignInButtonSignsInAndOutAndTheGameServicesScreensOpen() {
		// Sign-in takes effect at once, but the label keeps SIGN-IN until
		// SetGoogleAuthenticatedStatus refreshes it.
		Run("click Settings ButtonSignInClick");
		Assert.True(Social.localUser.authenticated);
		Assert.Equal("SIGN-IN", Text("txtGoogleSignIn"));
		Run("click Settings SetGoogleAuthenticatedStatus");
		Assert.Equal("SIGN-OUT", Text("txtGoogleSignIn"));
		Run("click Settings ButtonSignInClick", "click Settings SetGoogleAuthenticatedStatus");
		Assert.False(Social.localUser.authenticated);
		Assert.Equal("SIGN-IN", Text("txtGoogleSignIn"));
		// Both screens appear only as logged lines.
		Run("click Settings ButtonLeaderboardClick", "click Settings ButtonAchievementsClick");
		Assert.Contains("[sign-in] leaderboard screen", output.ToString());
		Assert.Contains("[sign-in] achievements screen", output.ToString());
	}
}
