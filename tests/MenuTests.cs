/*
 * Drives the menu scenes the way a player would, through Play. Each test starts with fresh saved
 * values, clicks screen points, plays frames, and then checks the scene name, the drawn texts and
 * textures, the playing clips and PlayerPrefs. A scene change takes frames: one frame after a
 * scene button the scene is "Loading", and two more frames reach the target scene. For that reason
 * most tests wait three frames after such a click. The saved keys are spelled exactly as the game
 * reads them, "Toatal Coins" and "tranmission" included.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The menu screens, pressed at the screen points that the README gives.
public class MenuTests
{
	/// <summary>
	/// Starts the game and opens the garage: (894, 294) is the main-menu point that the Theory
	/// below maps to "Car Garage", and three frames cover the Loading scene.
	/// </summary>
	private static void Garage(params (string key, object value)[] saved)
	{
		Play.Start(saved);
		Play.Click(894, 294);
		Play.Wait(3);
	}

	[Fact]
	public void MainMenuShowsTheSavedProgressAndPlaysTheMenuMusic()
	{
		// Non-int values must be float literals such as 0.2f, because Play.Start casts every
		// non-int value to float.
		Play.Start(("Toatal Coins", 2500), ("Race Wins", 2), ("CarNumber", 3), ("SelectedTrack", 1), ("backGroundVolume", 0.2f));
		Assert.Equal("MainMenu", Play.Scene);
		Assert.Contains("2500", Play.Texts);
		Assert.Contains("2", Play.Texts);
		// The car texture drawn is one above CarNumber: CarNumber 3 draws carTexture4, and the
		// selection test below shows 2 drawing carTexture3.
		Assert.Single(Play.Drawn("carTexture4"));
		Assert.Equal(new float[] { 145, 145, 145 }, Play.Drawn("texture").Select(r => r.rect.width));
		Assert.Contains("Desert", Play.Texts);
		Assert.Contains("3", Play.Texts);
		Assert.Contains("3.5 Km", Play.Texts);
		// The menu music plays at the saved backGroundVolume.
		Assert.Equal(0.2f, Play.Playing("backGround_Music").volume);
	}

	[Theory]
	[InlineData(894, 294, "Car Garage")]
	[InlineData(894, 406, "Tracks")]
	[InlineData(894, 519, "Settings")]
	[InlineData(894, 630, "Credits")]
	public void MainMenuButtonsOpenTheirScreenWithAClick(float x, float y, string scene)
	{
		Play.Start();
		Play.Click(x, y);
		// The button sound is checked before any wait, so it must start on the click frame itself.
		Assert.NotNull(Play.Playing("menuButton_Sound"));
		Play.Wait(3);
		Assert.Equal(scene, Play.Scene);
	}

	[Fact]
	public void ExitQuitsTheGame()
	{
		Play.Start();
		Play.Click(890, 720);
		// No frames are played, so the quit request must be made during the click.
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void LoadingShowsLoadingAndThenOpensTheNamedScene()
	{
		Play.Start();
		Play.Click(894, 294);
		Play.Wait(1);
		Assert.Equal("Loading", Play.Scene);
		Assert.Contains("Loading", Play.Texts);
		Play.Wait(2);
		Assert.Equal("Car Garage", Play.Scene);
	}

	[Fact]
	public void GarageGoesThroughTheSixCarsAndStopsAtBothEnds()
	{
		Garage();
		Assert.Contains("Peugeot 207", Play.Texts);
		Assert.Empty(Play.Drawn("btnSkin2"));
		// Each right click at (726, 443) moves one car on from Peugeot 207, so five clicks reach
		// the sixth car.
		string[] names = { "Hummer H2", "Nissan Pathfinder", "Ferrari California", "Mercedes Benz Mclaren", "Lamborghini Aventador" };
		foreach (string name in names)
		{
			Play.Click(726, 443);
			Play.Wait(1);
			Assert.Contains(name, Play.Texts);
		}
		Assert.NotNull(Play.Playing("setCar_Sound"));
		Assert.Contains("691 HP", Play.Texts);
		// At the last car nothing is drawn with btnSkin, just as nothing uses btnSkin2 at the
		// first car.
		Assert.Empty(Play.Drawn("btnSkin"));
		Play.Click(726, 443);
		Play.Wait(1);
		Assert.Contains("Lamborghini Aventador", Play.Texts);
		// Six left clicks are one more than the five steps back, so the list must stop at the
		// first car.
		for (int i = 0; i < 6; i++) Play.Click(126, 443);
		Play.Wait(1);
		Assert.Contains("Peugeot 207", Play.Texts);
	}

	[Fact]
	public void SelectingAnUnlockedCarSavesItAndTheMenuShowsIt()
	{
		// AvailableCar2 unlocks the car two clicks on, which is saved as CarNumber 2.
		Garage(("AvailableCar2", 1));
		Play.Click(726, 443);
		Play.Click(726, 443);
		Play.Wait(1);
		Assert.Contains("Nissan Pathfinder", Play.Texts);
		Play.Click(631, 711);
		Assert.NotNull(Play.Playing("select_Sound"));
		Play.Wait(3);
		Assert.Equal("MainMenu", Play.Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("CarNumber"));
		Assert.Single(Play.Drawn("carTexture3"));
	}

	[Fact]
	public void ALockedCarIsBoughtWithYesAndNoLeavesItLocked()
	{
		Garage(("Toatal Coins", 2500));
		Play.Click(726, 443);
		Play.Wait(1);
		// With 2500 coins the second car is locked, costs 1000 and shows no select button.
		Assert.Contains("1000 Points Required", Play.Texts);
		Assert.Empty(Play.Drawn("selectBtnTexture"));
		Play.Click(659, 697);
		Play.Wait(1);
		Assert.Contains("YES", Play.Texts);
		// (505, 425) declines: the car stays locked and the coins stay at 2500.
		Play.Click(505, 425);
		Play.Wait(1);
		Assert.DoesNotContain("YES", Play.Texts);
		Assert.Equal(0, PlayerPrefs.GetInt("AvailableCar1"));
		Assert.Equal(2500, PlayerPrefs.GetInt("Toatal Coins"));
		Play.Click(659, 697);
		// (305, 425) accepts: AvailableCar1 becomes 1, the coins go from 2500 to 1500, and the
		// select button appears.
		Play.Click(305, 425);
		Play.Wait(1);
		Assert.Equal(1, PlayerPrefs.GetInt("AvailableCar1"));
		Assert.Equal(1500, PlayerPrefs.GetInt("Toatal Coins"));
		Assert.Contains("1500", Play.Texts);
		Assert.Single(Play.Drawn("selectBtnTexture"));
	}

	[Fact]
	public void TooFewCoinsShowAWarningThatCancelCloses()
	{
		// 1500 coins are too few for the third car, so buying it opens a warning with CANCEL
		// instead of the YES dialog.
		Garage(("Toatal Coins", 1500));
		Play.Click(726, 443);
		Play.Click(726, 443);
		Play.Click(659, 697);
		Play.Wait(1);
		Assert.Contains("CANCEL", Play.Texts);
		Assert.Empty(Play.Drawn("btnSkin"));
		Play.Click(400, 475);
		Play.Wait(1);
		Assert.DoesNotContain("CANCEL", Play.Texts);
		Assert.Equal(0, PlayerPrefs.GetInt("AvailableCar2"));
		Assert.Equal(1500, PlayerPrefs.GetInt("Toatal Coins"));
	}

	[Fact]
	public void TrackSelectGoesThroughTracksKeepsLapsInRangeAndSavesTheChoice()
	{
		Play.Start(("2ndTrack", 1));
		Play.Click(894, 406);
		Play.Wait(1);
		Assert.Contains("Mountain Valley", Play.Texts);
		// Three increments must stop at 4 laps, with the increment button hidden there. Five
		// decrements must stop at 1, with the decrement button hidden.
		for (int i = 0; i < 3; i++) Play.Click(726, 556);
		Play.Wait(1);
		Assert.Equal(4, PlayerPrefs.GetInt("NumberofLap"));
		Assert.Empty(Play.Drawn("incSkin"));
		for (int i = 0; i < 5; i++) Play.Click(671, 556);
		Play.Wait(1);
		Assert.Equal(1, PlayerPrefs.GetInt("NumberofLap"));
		Assert.Empty(Play.Drawn("decSkin"));
		// Mountain Valley, then Desert (unlocked by 2ndTrack), then "City " with its trailing
		// space, which is locked and has no select button.
		Play.Click(741, 436);
		Play.Click(741, 436);
		Play.Wait(1);
		Assert.Contains("City ", Play.Texts);
		Assert.Single(Play.Drawn("lockedTexture"));
		Assert.Empty(Play.Drawn("selectBtnTexture"));
		// A right click at City must stay on City, because the left click after it lands on
		// Desert.
		Play.Click(741, 436);
		Play.Click(291, 436);
		Play.Wait(1);
		Assert.Contains("Desert", Play.Texts);
		Assert.Empty(Play.Drawn("lockedTexture"));
		Play.Click(631, 711);
		Play.Wait(1);
		Assert.Equal("MainMenu", Play.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedTrack"));
		Assert.Contains("Desert", Play.Texts);
		Assert.Contains("1", Play.Texts);
	}

	[Fact]
	public void SettingsMoveTheVolumesAndBarsAndKeepThemForTheNextStart()
	{
		Play.Start();
		Play.Click(894, 519);
		Play.Wait(1);
		Play.Click(61, 455);
		Play.Click(61, 455);
		Play.Click(61, 528);
		Play.Wait(1);
		Assert.Equal(0.2f, Play.Playing("backGround_Music").volume, 3);
		// Bars are 300 wide at full: two music steps down give 240, one FX step down gives 270, so
		// each click moves a setting by 0.1. The music plays at a quarter of its bar's share,
		// 240/300 × 0.25 = 0.2.
		Assert.Equal(240, Play.Drawn("progressBar_Music").Single().rect.width);
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("fxSoundVolume"));
		Assert.Equal(270, Play.Drawn("progressBar_FX").Single().rect.width);
		Assert.Equal(0.9f, Play.Playing("settings_Sound").volume);
		Play.Click(451, 455);
		Play.Click(451, 528);
		Play.Click(451, 528);
		Play.Wait(1);
		Assert.Equal(0.225f, Play.Playing("backGround_Music").volume, 3);
		// Two FX steps up from 0.9 stop at 1.0 (bar 300), and one music step up gives 0.9 × 0.25 =
		// 0.225.
		Assert.Equal(1f, PlayerPrefs.GetFloat("fxSoundVolume"));
		Assert.Equal(300, Play.Drawn("progressBar_FX").Single().rect.width);

		// Restart boots again with the same prefs file, so the saved settings must carry over.
		Play.Restart();
		Assert.Equal(0.225f, Play.Playing("backGround_Music").volume, 3);
		Play.Click(894, 519);
		Play.Wait(1);
		Assert.Equal(270, Play.Drawn("progressBar_Music").Single().rect.width);
	}

	// A caller of the settings panel, drawn on the settings screen each frame.
	private class SettingPanel : MonoBehaviour
	{
		/// <summary>
		/// Calls Setting() from OnGUI every frame so that its controls are drawn and can be
		/// clicked. It looks up "Settings" each time, so it must be added only after the Settings
		/// scene has loaded.
		/// </summary>
		public virtual void OnGUI() => GameObject.Find("Settings").GetComponent<SettingsButton>().Setting();
	}

	/// <summary>
	/// Reads a private instance field of SettingsButton by reflection. A wrong name makes GetField
	/// return null, and the call then throws.
	/// </summary>
	private static object Field(SettingsButton settings, string name) =>
		typeof(SettingsButton).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(settings);

	[Fact]
	public void SettingPanelTogglesTheUnitsAndSoundAndMovesTheSlider()
	{
		Play.Start();
		Play.Click(894, 519);
		Play.Wait(1);
		new GameObject("Panel").AddComponent<SettingPanel>();
		SettingsButton settings = GameObject.Find("Settings").GetComponent<SettingsButton>();
		Play.Click(500, 318);
		Play.Click(500, 418);
		Play.Click(477, 185);
		Play.Wait(1);
		// After the three clicks the panel shows mph, sound off and the slider at 50, within a
		// whole unit.
		Assert.Equal(new object[] { false, true, false, true }, new[] { "kmhToggle", "mphToggle", "soundOnToggle", "soundOffToggle" }.Select(f => Field(settings, f)));
		Assert.Equal(50f, (float)Field(settings, "slideValue"), 0);
	}

	[Fact]
	public void TransmissionChoiceIsSavedAndMarkedWhenTheScreenOpensAgain()
	{
		Play.Start();
		Play.Click(894, 519);
		Play.Wait(1);
		// With no saved tranmission, the unselected mark is at x 41 and the selected one at 371.
		// Saving 1 moves the selected mark to 41, and saving 0 moves it back to 371.
		Assert.Equal(new[] { 41f, 371f }, Play.Drawn("transmission_unselect").Concat(Play.Drawn("transmission_select")).Select(r => r.rect.x));
		Play.Click(169, 289);
		Assert.Equal(1, PlayerPrefs.GetInt("tranmission"));
		// (896, 183) leaves the settings screen, so reopening it must draw the mark from the saved
		// value.
		Play.Click(896, 183);
		Play.Wait(1);
		Play.Click(894, 519);
		Play.Wait(1);
		Assert.Equal(41f, Play.Drawn("transmission_select").Single().rect.x);
		Play.Click(499, 289);
		Play.Wait(1);
		Assert.Equal(0, PlayerPrefs.GetInt("tranmission"));
		Assert.Equal(371f, Play.Drawn("transmission_select").Single().rect.x);
	}

	[Theory]
	[InlineData(894, 294)]
	[InlineData(894, 406)]
	[InlineData(894, 519)]
	public void EachScreensCreditsButtonOpensCredits(float x, float y)
	{
		Play.Start();
		Play.Click(x, y);
		Play.Wait(3);
		// The garage, tracks and settings screens all have their credits button at the same point.
		Play.Click(896, 630);
		Play.Wait(3);
		Assert.Equal("Credits", Play.Scene);
	}

	[Fact]
	public void UpgradesSpendCoinsUpToTheCapAndRefuseWithTooFewCoins()
	{
		Play.Start(("Toatal Coins", 4500), ("CarNumber", 1));
		// The upgrade methods are called directly on the menu's only MenuScript. With CarNumber 1
		// they write the "Car2 …" keys.
		MenuScript menu = Engine.All<MenuScript>().Single();
		for (int i = 0; i < 4; i++) menu.UpdateCarAcceleration();
		Assert.Equal(426, PlayerPrefs.GetInt("Car2 Acceleration"));
		// The four acceleration calls spend 3000 together: 4500 − 3000 = 1500.
		Assert.Equal(1500, PlayerPrefs.GetInt("Toatal Coins"));
		menu.UpdateCarSpeed();
		menu.UpdateCarBrakes();
		Assert.Equal(142, PlayerPrefs.GetInt("Car2 Speed"));
		Assert.Equal(0, PlayerPrefs.GetInt("Car2 Brakes"));
		// The speed and brake calls spend 1000 between them, leaving 500, and the brakes key stays
		// at 0.
		Assert.Equal(500, PlayerPrefs.GetInt("Toatal Coins"));
	}
}
