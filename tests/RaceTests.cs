/*
 * Plays races on the track scenes through Play. It reads the player's car, the computer cars'
 * statics, the HUD's GUIText and TextMesh objects, drawn texts and PlayerPrefs. Race reboots with
 * fresh saved values, enters the race from the main menu, sets a small steady steering so the car
 * follows the ring, and plays until MyCar.Go. After that, the throttle is held at (933, 657) and
 * the brake at (83, 670). With tranmission 1 the car drives without the throttle, and without it
 * the car needs the throttle held. At 50 frames a second, as the five-second and two-second resets
 * imply, frame counts map to race time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The race, from the main menu's Race button, on the ring as the start registers it.
public class RaceTests
{
	/// <summary>
	/// Single throws unless the scene holds exactly one MyCar.
	/// </summary>
	private static MyCar Car => Engine.All<MyCar>().Single();
	private static float Speed => Car.rigidbody.velocity.magnitude;
	/// <summary>
	/// Finds a HUD text by object name in either text type. Single throws if the name is missing or
	/// repeated.
	/// </summary>
	private static string Text(string name) => Engine.All<GUIText>().Concat<Component>(Engine.All<TextMesh>())
		.Select(c => c is GUIText g ? (c.name, g.text) : (c.name, ((TextMesh)c).text)).Single(t => t.name == name).text;

	// Opens the race from the main menu and plays up to "Go!"; the car steers along the ring.
	private static void Race(params (string key, object value)[] saved)
	{
		Play.Start(saved);
		Play.Click(440, 696);
		Play.Wait(3);
		// The steering is set before Go and stays in force; the tests change it later with "steer
		// 0" or "steer 1".
		Program.Command("steer 0.1");
		Assert.True(Play.Until(() => MyCar.Go, 300));
	}

	private static void Throttle(int frames) => Play.Hold(933, 657, frames);

	[Theory]
	[InlineData(0, "CarScene", 124)]
	[InlineData(2, "Map3", 310)]
	public void RaceOpensTheTrackThroughLoadingAndCountsDownBeforeAnyCarMoves(int track, string scene, int checkpoints)
	{
		// Track 0 opens CarScene and track 2 opens Map3, which 3rdTrack unlocks. With tranmission
		// 1 the car would drive by itself, so zero speed during the countdown shows that the
		// countdown holds it.
		Play.Start(("SelectedTrack", track), ("3rdTrack", 1), ("tranmission", 1));
		Play.Click(440, 696);
		Assert.NotNull(Play.Playing("race_Sound"));
		Play.Wait(1);
		Assert.Equal("Loading", Play.Scene);
		Play.Wait(2);
		Assert.Equal(scene, Play.Scene);
		Assert.Equal(checkpoints, Car.checkPointArray.Length);
		Vector3 start = Engine.All<AI_Script2>().Single().transform.position;
		foreach (string count in new[] { "3", "2", "1", "Go!" })
		{
			// Each count must appear within 60 frames, and neither the player nor the computer car
			// may have moved.
			Assert.True(Play.Until(() => Text("Countdown") == count, 60), count);
			Assert.Equal(0, Speed);
			Assert.Equal(start, Engine.All<AI_Script2>().Single().transform.position);
		}
		Play.Wait(100);
		Assert.True(Speed > 1);
		Assert.NotEqual(start, Engine.All<AI_Script2>().Single().transform.position);
	}

	[Fact]
	public void ManualThrottleDrivesOnlyWhileHeldShiftsGearsAndShowsMph()
	{
		Race();
		Play.Wait(50);
		// Without the throttle a manual car stays still.
		Assert.Equal(0, Speed);
		Throttle(400);
		float fast = Speed;
		Assert.True(fast > 25);
		// The last drawn text is the speed in mph: metres a second × 2.237, truncated, with −2 to
		// +1 allowed around it.
		Assert.InRange(int.Parse(Play.Texts.Last()), (int)(fast * 2.237f) - 2, (int)(fast * 2.237f) + 1);
		// 400 / 3.5 is about 114.3.
		Assert.True(Car.FrontLeftWheel.motorTorque > 400 / 3.5f);
		Assert.True(Play.Playing("engine").pitch > 1);
		Play.Wait(50);
		Assert.True(Speed < fast);
	}

	[Fact]
	public void AutomaticDrivesWithoutThrottleAndBrakeSlowsThenBacksUp()
	{
		Race(("tranmission", 1));
		Play.Wait(200);
		float fast = Speed;
		Assert.True(fast > 10);
		Play.Hold(83, 670, 10);
		Assert.Equal(1, Car.brakeLights.GetFloat("_Intensity"));
		Assert.True(Speed < fast);
		Play.Hold(83, 670, 300);
		// Holding the brake past a stop reverses the car: its velocity along its own forward drops
		// below −1.
		Assert.True(Vector3.Dot(Car.rigidbody.velocity, Car.transform.forward) < -1);
		Play.Wait(1);
		Assert.Equal(0, Car.brakeLights.GetFloat("_Intensity"));
		// Once the brake is released, the automatic car must drive forward again within 300
		// frames.
		Assert.True(Play.Until(() => Vector3.Dot(Car.rigidbody.velocity, Car.transform.forward) > 1, 300));
	}

	[Fact]
	public void SteeringTurnsTheCarAndFacingBackShowsWrongWay()
	{
		Race(("tranmission", 1));
		Program.Command("steer 0");
		Play.Wait(50);
		Vector3 straight = Car.transform.forward;
		Assert.Equal("", Text("Alert"));
		Program.Command("steer 1");
		Assert.True(Play.Until(() => Text("Alert") == "Wrong Way", 300));
		// A negative dot product means the car now faces more than 90° away from its straight
		// heading.
		Assert.True(Vector3.Dot(straight, Car.transform.forward) < 0);
	}

	[Fact]
	public void TheHudShowsLapClockAndPlaceAgainstTheComputerCars()
	{
		Race(("NumberofLap", 2), ("tranmission", 1));
		Play.Wait(300);
		Assert.Contains("1", Play.Texts);
		Assert.Contains("/2", Play.Texts);
		// 300 frames after Go the clock reads 5 or 6 seconds, formatted as two-digit fields.
		Assert.Matches("^00:0[56]:[0-9]{2}$", Text("TimeCounter"));
		Assert.Matches("^[2-5]/5$", Text("CarPosition"));
		Assert.True(Play.Until(() => MyCar.currentLap == 2, 1200));
		Play.Wait(1);
		Assert.Contains("2", Play.Texts);
		// By lap 2 the player's car leads all five cars.
		Assert.Equal("1/5", Text("CarPosition"));
	}

	[Fact]
	public void PauseStopsTheGameAndResumeGoesOn()
	{
		Race(("tranmission", 1));
		Play.Wait(100);
		Play.Click(32, 483);
		Play.Wait(1);
		Vector3 at = Car.transform.position;
		string clock = Text("TimeCounter");
		Play.Wait(50);
		Assert.Contains("RESUME", Play.Texts);
		// While paused, time scale is 0 and audio is paused, so neither the car nor the clock may
		// change over the 50 frames.
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Equal(at, Car.transform.position);
		Assert.Equal(clock, Text("TimeCounter"));
		// (512, 394) is RESUME; ten frames later the car and clock have moved again.
		Play.Click(512, 394);
		Play.Wait(10);
		Assert.DoesNotContain("RESUME", Play.Texts);
		Assert.False(MyCar.gamePause);
		Assert.NotEqual(at, Car.transform.position);
		Assert.NotEqual(clock, Text("TimeCounter"));
	}

	[Fact]
	public void ResetFacesTheCarAlongTheTrack()
	{
		Race();
		Program.Command("steer 1");
		Throttle(100);
		// (993, 483) resets at once. The car must then face the next checkpoint's forward and be
		// level, with quaternion x and z near 0.
		Play.Click(993, 483);
		Transform next = Car.checkPointArray[MyCar.currentCheckpoint];
		Assert.True(Vector3.Dot(next.forward, Car.transform.forward) > 0.999f);
		Assert.Equal(0, Car.transform.rotation.x, 3);
		Assert.Equal(0, Car.transform.rotation.z, 3);
		// A car tipped over is set upright after five seconds and keeps its heading.
		Program.Command("steer 0");
		// Euler(0, 90, 30) faces the car along +x and tips it. After 251 frames, five seconds plus
		// one, it must be upright and still facing +x.
		Car.transform.rotation = Quaternion.Euler(0, 90, 30);
		Car.StartCoroutine(Car.resetCar());
		Play.Wait(251);
		Assert.True(Vector3.Dot(Vector3.right, Car.transform.forward) > 0.999f);
		Assert.Equal(0, Car.transform.rotation.z, 3);
	}

	[Fact]
	public void DrivingIntoTheTreesPutsTheCarBackAtTheLastCheckpointAfterTwoSeconds()
	{
		Race(("tranmission", 1));
		Program.Command("steer 0");
		// Driving straight leaves the ring and stops the car in the trees, after a checkpoint has
		// been recorded as the return point.
		Assert.True(Play.Until(() => Speed == 0 && checkPoints.playerTransform != null, 500));
		Transform last = checkPoints.playerTransform;
		Assert.True(Vector3.Distance(last.position, Car.transform.position) > 20);
		Play.Wait(95);
		Assert.True(Vector3.Distance(last.position, Car.transform.position) > 20);
		// 95 frames leave the car far away and 6 more put it back, so the move comes near 101
		// frames, about two seconds.
		Play.Wait(6);
		Assert.True(Vector3.Distance(last.position, Car.transform.position) < 1);
	}

	[Fact]
	public void BrakingHardAboveFifteenMetresASecondPlaysTheSkidSound()
	{
		Race();
		Throttle(250);
		Assert.True(Speed > 15);
		Play.Hold(83, 670, 2);
		Assert.Equal(0.05f, Play.Playing("skidSoundClip").volume);
		// Exactly one source holds the skid clip, so repeated braking frames must not add more.
		Assert.Single(Engine.All<AudioSource>(), a => a.clip?.name == "skidSoundClip");
		Play.Wait(100);
		// A second race at a lower speed must brake without the skid sound.
		Race();
		Throttle(60);
		Assert.True(Speed < 15);
		Play.Hold(83, 670, 20);
		Assert.Null(Play.Playing("skidSoundClip"));
	}

	[Theory]
	[InlineData(2000, 0, 1500)]
	[InlineData(800, 1, 700)]
	[InlineData(760, 2, 500)]
	[InlineData(500, 4, 200)]
	public void TheFinishListsTheDriversInTimeOrderAndPaysByPlace(int throttleFrames, int place, int coins)
	{
		Race(("NumberofLap", 1), ("Toatal Coins", 100));
		Throttle(throttleFrames);
		Assert.True(Play.Until(() => Play.Texts.Contains("REPLAY"), 3000));
		string[] names = Play.Texts.Where(t => new[] { "Player", "Falcon", "Viper", "Cobra", "Hawk" }.Contains(t)).ToArray();
		string[] times = Play.Texts.Where(t => System.Text.RegularExpressions.Regex.IsMatch(t, "^[0-9]{2}:[0-9]{2}:[0-9]{2}$")).ToArray();
		Assert.Equal(5, names.Distinct().Count());
		Assert.Equal("Player", names[place]);
		// The finish times must be drawn in ascending order, matching the order of the names.
		Assert.Equal(times.OrderBy(t => t), times);
		Assert.Equal(100 + coins, PlayerPrefs.GetInt("Toatal Coins"));
		Assert.Equal(place == 0 ? 1 : 0, PlayerPrefs.GetInt("Race Wins"));
		Assert.Equal(place == 0, Play.Drawn("trophySkin").Any(r => r.kind == "Box"));
		// At least as many computer cars as places ahead of the player must have a finish time.
		Assert.True(new[] { AI_Script.RaceFinishTime, AI_Script1.RaceFinishTime, AI_Script2.RaceFinishTime, AI_Script3.RaceFinishTime }.Count(t => t > 0) >= place);
	}

	[Fact]
	public void FinishingMountainValleyUnlocksDesertAndReplayRacesAgain()
	{
		Race(("NumberofLap", 1));
		Throttle(1200);
		// The unlock is announced at the finish, but 2ndTrack is saved only by the click at (291,
		// 628), which also restarts the race.
		Assert.Contains("Desert Track is UnLocked", Play.Texts);
		Assert.Equal(0, PlayerPrefs.GetInt("2ndTrack"));
		Play.Click(291, 628);
		Assert.Equal(1, PlayerPrefs.GetInt("2ndTrack"));
		Play.Wait(1);
		Assert.Equal("CarScene", Play.Scene);
		// Replay reloads CarScene in one frame, without Loading, and resets the finish times and
		// the countdown.
		Assert.Equal(0, AI_Script.RaceFinishTime);
		Assert.True(Play.Until(() => Text("Countdown") == "3", 60));
		Assert.True(Play.Until(() => MyCar.Go, 300));
		Throttle(1200);
		// (291, 708) goes through Loading back to the main menu.
		Play.Click(291, 708);
		Play.Wait(1);
		Assert.Equal("Loading", Play.Scene);
		Play.Wait(2);
		Assert.Equal("MainMenu", Play.Scene);
	}

	[Fact]
	public void FinishingDesertUnlocksCity()
	{
		Race(("NumberofLap", 1), ("SelectedTrack", 1), ("2ndTrack", 1));
		Throttle(1600);
		Assert.Contains("City Track is UnLocked", Play.Texts);
		Play.Click(291, 708);
		// 3rdTrack is saved during the click itself, with no frame played.
		Assert.Equal(1, PlayerPrefs.GetInt("3rdTrack"));
	}

	[Fact]
	public void OnlyTheExpectedCheckpointCountsAndTheRaceStopsOnce()
	{
		Race(("NumberofLap", 1));
		Collider hull = (Collider)Car.GetComponent(typeof(BoxCollider));
		checkPoints far = Car.checkPointArray[5].GetComponent<checkPoints>();
		// The trigger of checkpoint 5 is fired directly, out of turn. It must be ignored, leaving
		// the checkpoint and position counters at 0.
		far.OnTriggerEnter(hull);
		Assert.False(checkPoints.collide);
		Assert.Equal(0, MyCar.currentCheckpoint);
		Assert.Equal(0, MyCar.carPositionIndicator);
		Throttle(1200);
		Assert.Contains("REPLAY", Play.Texts);
		int coins = PlayerPrefs.GetInt("Toatal Coins");
		Play.Wait(1000);
		// After 1000 more frames the coins are unchanged, so the finish pays only once.
		Assert.Equal(coins, PlayerPrefs.GetInt("Toatal Coins"));
	}
}
