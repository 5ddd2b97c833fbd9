/*
 * Runs each race check in the City scene. It covers the HUD's number formats, the timed close-call
 * and resume animations, pause, restart and exit, the game-over totals, and the rate-us answers
 * and their saved flags. It also covers traffic movement, the rear mirror camera, and effects that
 * rotate and remove themselves. Waits advance game time so that timed behaviour can be read at
 * chosen points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest {

	/// <summary>
	/// Runs after the base constructor has brought up Title, so every test here begins in a fresh
	/// City.
	/// </summary>
	public RaceTests() {
		Load("City");
	}

	/// <summary>
	/// Searches Engine.Objects rather than Program.Find, so it can also read a car whose object is
	/// not shown.
	/// </summary>
	static float Z(string car) { return Engine.Objects.First(g => g.name == car).transform.position.z; }

	[Fact]
	public void TheHudShowsWholeKilometresPerHourKilometresAndARoundedScore() {
		// The speed of 20 is shown as 20 × 3.6 = 72 km/h. A distance of 1534 becomes 1.53 km, and
		// the score of 10.6 rounds to 11.
		Run("click UIManager UpdateSpeed 20", "click UIManager UpdateDistance 1534", "click UIManager UpdateScore 10.6");
		Assert.Equal("72 km/h", Text("textSpeed"));
		Assert.Equal("1.53 km", Text("textDistance"));
		Assert.Equal("11", Text("textScore"));
	}

	[Fact]
	public void HighSpeedCloseCallAndComboPanelsShowAndHide() {
		// A time of 2.5 shows the panel with two decimals, "2.50". A time of 0 hides it.
		Run("click UIManager UpdateHighSpeedTime 2.5");
		Assert.True(Shown("objHighSpeed"));
		Assert.Equal("2.50", Text("textHighSpeed"));
		Run("click UIManager UpdateHighSpeedTime 0");
		Assert.False(Shown("objHighSpeed"));
		// After 0.1 s the "+50" has risen above y = 5. By 0.5 s the text is cleared and the label
		// is back at y = 0.
		Run("click UIManager UpdateCloseCall 50", "wait 0.1");
		Assert.Equal("+50", Text("textCloseCallPoints"));
		Assert.True(Get<RectTransform>("transformCloseCallPoints").localPosition.y > 5);
		Run("wait 0.4");
		Assert.Equal("", Text("textCloseCallPoints"));
		Assert.Equal(0, Get<RectTransform>("transformCloseCallPoints").localPosition.y);
		// A combo of 2 is shown. A combo of 1 hides the combo panel.
		Run("click UIManager UpdateCloseCallCombo 2");
		Assert.Equal("2", Text("textCloseCallCombo"));
		Run("click UIManager UpdateCloseCallCombo 1");
		Assert.False(Shown("objCloseCallCombo"));
	}

	[Fact]
	public void PauseResumesAfterACountdownRestartReloadsAndExitGoesToTheTitle() {
		Run("click UIManager ButtonPauseClick");
		Assert.Equal(GameController.GameState.Paused, GameController.instance.gameState);
		Assert.True(Shown("objPause"));
		Assert.False(Shown("objDataPanel"));
		Assert.Contains("[sound] SoundManager plays", output.ToString());
		// The countdown starts at "3". The waits land just past each half-second step: "2" at 0.6
		// s, "1" at 1.1 s, "GO!" at 1.6 s and empty at 2.1 s. Play resumes only when "GO!"
		// appears.
		Run("click UIManager ButtonResumeClick");
		Assert.Equal("3", Text("textResumeCooldown"));
		Assert.False(Shown("objPause"));
		Run("wait 0.6");
		Assert.Equal("2", Text("textResumeCooldown"));
		Run("wait 0.5");
		Assert.Equal("1", Text("textResumeCooldown"));
		Assert.Equal(GameController.GameState.Paused, GameController.instance.gameState);
		Run("wait 0.5");
		Assert.Equal("GO!", Text("textResumeCooldown"));
		Assert.Equal(GameController.GameState.Playing, GameController.instance.gameState);
		Run("wait 0.5");
		Assert.Equal("", Text("textResumeCooldown"));
		var race = GameController.instance;
		// Restart reloads City, which is checked through a different GameController instance.
		Run("click UIManager ButtonRestartClick");
		Assert.Equal("City", Scene);
		Assert.NotSame(race, GameController.instance);
		Run("click UIManager ButtonExitClick");
		Assert.Equal("Title", Scene);
	}

	[Fact]
	public void GameOverShowsEveryTotalAndTheControlOverlaysSwap() {
		Run("click UIManager SetControlTypeToTouch");
		Assert.True(Shown("objControlTouch"));
		Assert.False(Shown("objControlTilt"));
		Run("click UIManager SetControlTypeToTilt");
		Assert.True(Shown("objControlTilt"));
		Assert.False(Shown("objControlTouch"));
		// The score 12345.6 rounds to "12346" and 4321 becomes "4.32" km. The high-speed 12.5
		// becomes "12.50", and cash values of a thousand or more get a comma, as in 1500 →
		// "1,500".
		Run("click UIManager ShowGameOverWindow 12345.6 4321 7 12.5 1500 2500 300 4300 10000");
		Assert.Equal(new[] { "12346", "4.32", "7", "12.50", "1,500", "2,500", "300", "4,300", "10,000" },
			new[] { "textTotalScore", "textTotalDistance", "textTotalCloseCalls", "textTotalHighSpeed", "textCashDistance",
				"textCashCloseCalls", "textCashHighSpeed", "textTotalCash", "textCurrentCash" }.Select(Text));
		Assert.True(Shown("objGameOver"));
		Assert.False(Shown("objDataPanel") || Shown("objControlTilt") || Shown("objControlTouch"));
	}

	[Fact]
	public void RateUsNamesTheGameAndEachAnswerDoesItsOwnPart() {
		Run("click UIManager ShowRateUsDialog");
		Assert.True(Shown("rateUsDialog"));
		Assert.StartsWith("IF YOU LIKE RACER\r\n", Text("textRateUs"));
		// NumPlays is set to 5 so that "maybe" can be seen resetting it to 0 while leaving
		// ShowRateUsDialog unsaved, read with a default of 1.
		PlayerPrefs.SetInt("NumPlays", 5);
		Run("click UIManager ButtonMaybeRateUs");
		Assert.False(Shown("rateUsDialog"));
		Assert.Equal(0, PlayerPrefs.GetInt("NumPlays", 5));
		Assert.Equal(1, PlayerPrefs.GetInt("ShowRateUsDialog", 1));
		Run("click UIManager ShowRateUsDialog", "click UIManager ButtonNoRateUs");
		Assert.Equal(0, PlayerPrefs.GetInt("ShowRateUsDialog", 1));
		Assert.DoesNotContain("[url]", output.ToString());
		// Preferences are cleared so that "yes" is checked from the start. It saves the flag as 0
		// and logs a market URL, which "no" never does.
		PlayerPrefs.DeleteAll();
		Run("click UIManager ShowRateUsDialog", "click UIManager ButtonYesRateUs");
		Assert.False(Shown("rateUsDialog"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowRateUsDialog", 1));
		Assert.Contains("[url] market://details?id=", output.ToString());
	}

	[Fact]
	public void TrafficDrivesStopsWhilePausedSwitchesOffBehindThePlayerAndMatchesTheCarAhead() {
		// At 90 km/h = 25 units per second, 0.6 s moves Car_1 by 15 units. Car_3 starts switched
		// off, and its id is the only entry in carIdsNoActive.
		float start = Z("Car_1");
		Run("wait 0.6");
		Assert.Equal(90 / 3.6f * 0.6f, Z("Car_1") - start, 2);
		Assert.Equal("Wheels", Get<Animation>("Car_1").playing);
		Assert.False(Shown("Car_3"));
		Assert.Equal(new[] { 3 }, GameController.instance.carIdsNoActive);
		Run("wait 1.5");
		// After 2.1 s the gap between Car_2 and Car_1 stays the same to three decimals over the
		// next 0.5 s, so both cars move at the same speed.
		float gap = Z("Car_2") - Z("Car_1");
		Run("wait 0.5");
		Assert.Equal(gap, Z("Car_2") - Z("Car_1"), 3);
		// While paused, Car_2 keeps its position and its wheel animation stops.
		Run("click UIManager ButtonPauseClick");
		start = Z("Car_2");
		Run("wait 0.5");
		Assert.Equal(start, Z("Car_2"));
		Assert.False(Get<Animation>("Car_2").isPlaying);
	}

	[Fact]
	public void TheRearMirrorCanvasTakesTheRearMirrorCamera() {
		// The canvas has no camera until SetRearMirroBorder assigns RearMirrorCamera.
		Assert.Null(Get<Canvas>("SecondCameraCanvas").worldCamera);
		Run("click SecondCameraCanvas SetRearMirroBorder");
		Assert.Same(Get<Camera>("RearMirrorCamera"), Get<Canvas>("SecondCameraCanvas").worldCamera);
	}

	[Fact]
	public void EffectsRotateAndRemoveThemselvesOnceTheirParticlesDie() {
		// The two spinners turn at 90 and 40 degrees per second, so after 0.9 s they have turned
		// 81 and 36 degrees.
		float turned = Program.Find("Spinner").transform.eulerAngles.y, turned2 = Program.Find("Spinner2").transform.eulerAngles.y;
		Run("wait 0.9");
		Assert.Equal(turned + 90 * 0.9f, Program.Find("Spinner").transform.eulerAngles.y, 1);
		Assert.Equal(turned2 + 40 * 0.9f, Program.Find("Spinner2").transform.eulerAngles.y, 1);
		// Sparks is hidden by 1.7 s but still exists in Engine.Objects. The explosion and its
		// particles are gone entirely by 3.0 s.
		Assert.True(Shown("Sparks"));
		Run("wait 0.8");
		Assert.False(Shown("Sparks"));
		Assert.Contains(Engine.Objects, g => g.name == "Sparks");
		Assert.True(Shown("Explosion/ExplosionParticles"));
		Run("wait 1.3");
		Assert.DoesNotContain(Engine.Objects, g => g.name == "ExplosionParticles" || g.name == "Explosion");
	}
}
