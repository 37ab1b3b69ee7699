/*
 * Draws and runs a main menu in Unity's immediate-mode GUI. The menu is rebuilt on every OnGUI
 * call from a fixed 1024x768 layout that is scaled to the screen. Start finds the FXSound and
 * Music objects, restores the music volume, applies a default lap count and remembers the first
 * button texture. OnGUI then draws the side buttons and, while selGridInt is 0, calls
 * DisplaySelectedCar and DisplayTracks for the car and track panels. All persistent state lives in
 * PlayerPrefs keys rather than fields: coins, wins, selected car and track, lap count and per-car
 * upgrade levels. The three upgrade methods spend coins to raise a stat in fixed steps, then
 * refresh the upgrade flags through updateBtnsVisible.
 */
using System;

[Serializable]
public class MenuScript : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Reference layout size. Every Rect in OnGUI is written in these units, and the GUI matrix
	/// stretches them to the real screen.
	/// </summary>
	private float originalWidth = 1024.0f;
	private float originalHeight = 768.0f;
	/// <summary>
	/// Per-axis ratio of screen size to layout size, recomputed on each OnGUI call. z stays 1 so
	/// the matrix leaves depth unscaled.
	/// </summary>
	private UnityEngine.Vector3 scale;
	/// <summary>
	/// Both sound objects are looked up once in Start and then called by method name through
	/// SendMessage, so renaming a method in FXSound or Music means the call no longer reaches it.
	/// </summary>
	private FXSound myFxSound;
	private Music myFxbackground;
	public UnityEngine.Texture texture1;
	public UnityEngine.Texture texture2;
	public UnityEngine.Texture texture3;
	public UnityEngine.Texture texture4;
	public UnityEngine.Texture texture5;
	public UnityEngine.Texture ctexture1;
	/// <summary>
	/// Copy of the inspector's texture1, taken in Start so OnGUI can switch texture1 to ctexture1
	/// and back again.
	/// </summary>
	private UnityEngine.Texture tempTexture1;
	public UnityEngine.Texture frameTexture;
	public UnityEngine.Texture backgroundframeTexture;
	public UnityEngine.GUISkin bgSkin;
	public UnityEngine.GUISkin skin;
	public UnityEngine.GUISkin raceSkin;
	public UnityEngine.GUISkin updateSkin;
	/// <summary>
	/// A value of 0 shows the race panel, and it also makes OnGUI show ctexture1 as the first
	/// button's image.
	/// </summary>
	public int selGridInt;
	public UnityEngine.Texture raceBtnTexture;
	public UnityEngine.Texture exitBtnTexture;
	public UnityEngine.Texture adsfreeBtnTexture;
	public UnityEngine.Texture raceBtnSelectorTexture;
	public UnityEngine.Texture backGroundTexture;
	public UnityEngine.Font textFont;
	private bool bol;
	public UnityEngine.Texture trackTexture1;
	public UnityEngine.Texture trackTexture2;
	public UnityEngine.Texture trackTexture3;
	public UnityEngine.Texture carTexture1;
	public UnityEngine.Texture carTexture2;
	public UnityEngine.Texture carTexture3;
	public UnityEngine.Texture carTexture4;
	public UnityEngine.Texture carTexture5;
	public UnityEngine.Texture carTexture6;
	/// <summary>
	/// Bar image that DisplaySelectedCar draws three times. Its height minus one sets the height of
	/// each bar.
	/// </summary>
	public UnityEngine.Texture2D texture;
	/// <summary>
	/// These start true and are cleared by updateBtnsVisible once the matching stat of the selected
	/// car reaches 426.
	/// </summary>
	private bool updateVisible1 = true;
	private bool updateVisible2 = true;
	private bool updateVisible3 = true;

	public virtual void Awake()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Start()
	{
		// FindObjectOfType returns an active instance or null. If no Music object exists,
		// myFxbackground is null and the SendMessage on the next line throws.
		myFxSound = (FXSound)UnityEngine.Object.FindObjectOfType(typeof(FXSound));
		myFxbackground = (Music)UnityEngine.Object.FindObjectOfType(typeof(Music));
		// Copies the saved backGroundVolume into Music's background source, replacing any zero
		// level set by Volumedowntozero. That source only exists after Music's own Start has run
		// playSound.
		myFxbackground.SendMessage("Volumeset");
		this.updateBtnsVisible();
		// Stops the spinner that CollectGarbage starts.
		UnityEngine.Handheld.StopActivityIndicator();
		// GetInt yields 0 for a missing key, so a first run and a stored 0 both become the default
		// of 3 laps.
		if (UnityEngine.PlayerPrefs.GetInt("NumberofLap") == 0)
		{
			UnityEngine.PlayerPrefs.SetInt("NumberofLap", 3);
		}

		// Taken before OnGUI first switches texture1, so it holds the inspector texture.
		tempTexture1 = this.texture1;
		UnityEngine.GameObject.Find("airpush").SendMessage("showads");
	}

	// MENU SCREEN
	public virtual void OnGUI()
	{
		UnityEngine.GUI.skin = this.skin;
		UnityEngine.GUI.skin.font = this.textFont;
		// Screen.width is an int but originalWidth is a float, so this is float division: a screen
		// 1280 wide gives 1.25.
		this.scale.x = UnityEngine.Screen.width / this.originalWidth;
		// calculate hor scale
		this.scale.y = UnityEngine.Screen.height / this.originalHeight;
		// calculate vert scale
		this.scale.z = 1;
		// this scales our view matrix
		var svMat = UnityEngine.GUI.matrix;
		// From here on, all Rects are in 1024x768 units. With scale.x at 1.25, the first button's
		// x of 1.25 + 793 = 794.25 is drawn at about 993 pixels. The added scale.x only shifts
		// positions by one or two units; the matrix does the real scaling.
		UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, this.scale);
		UnityEngine.GUI.skin = this.bgSkin;
		// Full-layout box in bgSkin that paints the background. Everything drawn later in this
		// pass sits on top of it.
		UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, this.originalWidth, this.originalHeight), string.Empty);
		// All five side buttons take their size from texture1, which may already be ctexture1 at
		// this point.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(this.scale.x + 793, this.scale.y + 132, this.texture1.width, this.texture1.height), this.texture1, string.Empty))
		{
			// Only reselects the race panel; no scene is loaded.
			this.selGridInt = 0;
			this.myFxSound.SendMessage("buttonPressed_Menu");
			UnityEngine.Debug.Log("level load");
		}

		if (UnityEngine.GUI.Button(new UnityEngine.Rect(this.scale.x + 793, this.scale.y + 243, this.texture1.width, this.texture1.height), this.texture2, string.Empty))
		{
			UnityEngine.GameObject.Find("Startaps").SendMessage("showads");
			// The target scene is passed on through the static Loading.levelName, and then the
			// Loading scene is opened.
			Loading.levelName = "Car Garage";
			UnityEngine.Application.LoadLevel("Loading");
			this.myFxSound.SendMessage("buttonPressed_Menu");
		}

		if (UnityEngine.GUI.Button(new UnityEngine.Rect(this.scale.x + 793, this.scale.y + 355, this.texture1.width, this.texture1.height), this.texture3, string.Empty))
		{
			UnityEngine.GameObject.Find("Startaps").SendMessage("showads");
			UnityEngine.Application.LoadLevel("Tracks");
			this.myFxSound.SendMessage("buttonPressed_Menu");
		}

		if (UnityEngine.GUI.Button(new UnityEngine.Rect(this.scale.x + 793, this.scale.y + 468, this.texture1.width, this.texture1.height), this.texture4, string.Empty))
		{
			UnityEngine.GameObject.Find("Startaps").SendMessage("showads");
			UnityEngine.Application.LoadLevel("Settings");
			this.myFxSound.SendMessage("buttonPressed_Menu");
		}

		// RepeatButton returns true on each frame it is held, so Quit can be called several times.
		// Quit does nothing in the editor.
		if (UnityEngine.GUI.RepeatButton(new UnityEngine.Rect(this.scale.x + 790, this.scale.y + 670, this.exitBtnTexture.width, this.exitBtnTexture.height), this.exitBtnTexture))
		{
			UnityEngine.Application.Quit();
		}

		if (UnityEngine.GUI.Button(new UnityEngine.Rect(this.scale.x + 793, this.scale.y + 580, this.texture1.width, this.texture1.height), this.texture5, string.Empty))
		{
			UnityEngine.Application.LoadLevel("Credits");
			this.myFxSound.SendMessage("buttonPressed_Menu");
		}

		// This runs after the buttons are drawn, so the texture switch shows on the next OnGUI
		// pass.
		if (this.selGridInt == 0)
		{
			this.texture1 = this.ctexture1;
		}
		else
		{
			this.texture1 = this.tempTexture1;
		}

		UnityEngine.GUI.skin = this.raceSkin;
		if (this.selGridInt == 0)
		{
			// The frame is drawn first; DisplaySelectedCar then draws its background frame two
			// units to the right, over this one.
			UnityEngine.GUI.Box(new UnityEngine.Rect(this.scale.x - 5, 0, this.frameTexture.width, this.frameTexture.height), this.frameTexture, UnityEngine.GUIStyle.none);
			this.bol = false;
			this.DisplaySelectedCar();
			this.DisplayTracks();
		}

		// Once DisplaySelectedCar has run, GUI.skin is updateSkin, so this button and the labels
		// below use that skin instead of raceSkin.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(this.scale.x + 20, this.scale.y + 685, 256, 76), "More apps"))
		{
		}

		// GetInt returns 0 for missing keys, so a new player sees 0 coins and 0 wins.
		UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 900, this.scale.y + 15, 350, 200), UnityEngine.PlayerPrefs.GetInt("Toatal Coins").ToString());
		UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 960, this.scale.y + 60, 350, 200), UnityEngine.PlayerPrefs.GetInt("Race Wins").ToString());
		// Puts back the matrix saved above, so later GUI drawing in this frame is not scaled.
		UnityEngine.GUI.matrix = svMat;
	}

	public virtual void DisplaySelectedCar()
	{
		UnityEngine.GUI.Box(new UnityEngine.Rect(this.scale.x - 3, 0, this.frameTexture.width, this.frameTexture.height), this.backgroundframeTexture, UnityEngine.GUIStyle.none);
		// This is a RepeatButton, so the block runs on every frame the button is held, not once
		// per click. The selector image drawn inside therefore shows only while the button is
		// pressed, and the message and scene-load calls repeat for those frames.
		if (UnityEngine.GUI.RepeatButton(new UnityEngine.Rect(this.scale.x + 415, this.scale.y + 645, this.raceBtnTexture.width - 150, this.raceBtnTexture.height), this.raceBtnTexture))
		{
			UnityEngine.GameObject.Find("airpush").SendMessage("showads");
			this.myFxbackground.SendMessage("Volumedowntozero");
			this.myFxSound.SendMessage("buttonPressed_Race");
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 420, this.scale.y + 662, this.raceBtnSelectorTexture.width - 160, this.raceBtnSelectorTexture.height - 32), this.raceBtnSelectorTexture);
			// SelectedTrack values 0 and 1 pick their own scenes. Any other value falls through to
			// Map3, including values for which DisplayTracks draws nothing.
			if (UnityEngine.PlayerPrefs.GetInt("SelectedTrack") == 0)
			{
				Loading.levelName = "CarScene";
			}
			else if (UnityEngine.PlayerPrefs.GetInt("SelectedTrack") == 1)
			{
				Loading.levelName = "desrt";
			}
			else
			{
				Loading.levelName = "Map3";
			}

			UnityEngine.Application.LoadLevel("Loading");
		}

		// Each CarNumber from 0 to 5 picks a car image. The three bars share x offsets 385, 402
		// and 418 and differ only in width: 73 for cars 0–2, 145 for car 3 and 220 for cars 4 and
		// 5. Any other value draws neither a car nor bars.
		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 0)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x, this.scale.y + 460, 350, 250), this.carTexture1);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 385, this.scale.y + 520, 73, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 402, this.scale.y + 574, 73, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 418, this.scale.y + 626, 73, this.texture.height - 1), this.texture);
		}
		else if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 1)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x, this.scale.y + 460, 320, 220), this.carTexture2);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 385, this.scale.y + 520, 73, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 402, this.scale.y + 574, 73, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 418, this.scale.y + 626, 73, this.texture.height - 1), this.texture);
		}
		else if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 2)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x, this.scale.y + 460, 320, 220), this.carTexture3);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 385, this.scale.y + 520, 73, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 402, this.scale.y + 574, 73, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 418, this.scale.y + 626, 73, this.texture.height - 1), this.texture);
		}
		else if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 3)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x, this.scale.y + 460, 350, 250), this.carTexture4);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 385, this.scale.y + 520, 145, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 402, this.scale.y + 574, 145, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 418, this.scale.y + 626, 145, this.texture.height - 1), this.texture);
		}
		else if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 4)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x, this.scale.y + 460, 350, 250), this.carTexture5);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 385, this.scale.y + 520, 220, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 402, this.scale.y + 574, 220, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 418, this.scale.y + 626, 220, this.texture.height - 1), this.texture);
		}
		else if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 5)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x, this.scale.y + 460, 350, 250), this.carTexture6);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 385, this.scale.y + 520, 220, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 402, this.scale.y + 574, 220, this.texture.height - 1), this.texture);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.scale.x + 418, this.scale.y + 626, 220, this.texture.height - 1), this.texture);
		}

		// updateSkin stays set as GUI.skin after this method returns.
		UnityEngine.GUI.skin = this.updateSkin;
		if (this.updateVisible1)
		{
		}
	}

	public virtual void DisplayTracks()
	{
		// Every track uses the same layout: the image as an unstyled button whose result is
		// ignored, the track name, the lap count from NumberofLap, and fixed text on the two lower
		// rows. SelectedTrack values outside 0–2 draw nothing.
		if (UnityEngine.PlayerPrefs.GetInt("SelectedTrack") == 0)
		{
			UnityEngine.GUI.Button(new UnityEngine.Rect(this.scale.x + 370, this.scale.y + 210, 400, 400), this.trackTexture1, UnityEngine.GUIStyle.none);
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 50, this.scale.y + 190, 1000, 1000), "Mountain Valley");
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 230, this.scale.y + 250, 600, 600), UnityEngine.PlayerPrefs.GetInt("NumberofLap").ToString());
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 200, this.scale.y + 305, 600, 600), "4");
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 170, this.scale.y + 360, 600, 600), "2.05 Km");
		}
		else if (UnityEngine.PlayerPrefs.GetInt("SelectedTrack") == 1)
		{
			UnityEngine.GUI.Button(new UnityEngine.Rect(this.scale.x + 380, this.scale.y + 180, 380, 380), this.trackTexture2, UnityEngine.GUIStyle.none);
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 50, this.scale.y + 190, 1000, 1000), "Desert");
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 230, this.scale.y + 250, 600, 600), UnityEngine.PlayerPrefs.GetInt("NumberofLap").ToString());
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 200, this.scale.y + 305, 600, 600), "4");
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 170, this.scale.y + 360, 600, 600), "3.5 Km");
		}
		else if (UnityEngine.PlayerPrefs.GetInt("SelectedTrack") == 2)
		{
			UnityEngine.GUI.Button(new UnityEngine.Rect(this.scale.x + 370, this.scale.y + 180, 400, 400), this.trackTexture3, UnityEngine.GUIStyle.none);
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 50, this.scale.y + 190, 1000, 1000), "City");
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 230, this.scale.y + 250, 600, 600), UnityEngine.PlayerPrefs.GetInt("NumberofLap").ToString());
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 200, this.scale.y + 305, 600, 600), "4");
			UnityEngine.GUI.Label(new UnityEngine.Rect(this.scale.x + 170, this.scale.y + 360, 600, 600), "4.5 Km");
		}
	}

	/// <summary>
	/// Spends 1000 coins to add 142 to the selected car's acceleration, at most three times: 0 →
	/// 142 → 284 → 426, where the &lt; 426 check stops further purchases. Only CarNumber 0–2 are
	/// handled; other values change nothing. With fewer than 1000 coins nothing changes and nothing
	/// is logged.
	/// </summary>
	public virtual void UpdateCarAcceleration()
	{
		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 0)
		{
			// Car1
			if (UnityEngine.PlayerPrefs.GetInt("Car1 Acceleration") < 426)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Toatal Coins") >= 1000)
				{
					// The stat is raised before the coins are taken; the two keys are written by
					// separate calls.
					UnityEngine.PlayerPrefs.SetInt("Car1 Acceleration", UnityEngine.PlayerPrefs.GetInt("Car1 Acceleration") + 142);
					UnityEngine.PlayerPrefs.SetInt("Toatal Coins", UnityEngine.PlayerPrefs.GetInt("Toatal Coins") - 1000);
				}
			}
			else
			{
				UnityEngine.Debug.Log("Fully Upgraded");
			}
		}

		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 1)
		{
			// Car2
			if (UnityEngine.PlayerPrefs.GetInt("Car2 Acceleration") < 426)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Toatal Coins") >= 1000)
				{
					UnityEngine.PlayerPrefs.SetInt("Car2 Acceleration", UnityEngine.PlayerPrefs.GetInt("Car2 Acceleration") + 142);
					UnityEngine.PlayerPrefs.SetInt("Toatal Coins", UnityEngine.PlayerPrefs.GetInt("Toatal Coins") - 1000);
				}
			}
			else
			{
				UnityEngine.Debug.Log("Fully Upgraded");
			}
		}

		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 2)
		{
			// Car3
			if (UnityEngine.PlayerPrefs.GetInt("Car3 Acceleration") < 426)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Toatal Coins") >= 1000)
				{
					UnityEngine.PlayerPrefs.SetInt("Car3 Acceleration", UnityEngine.PlayerPrefs.GetInt("Car3 Acceleration") + 142);
					UnityEngine.PlayerPrefs.SetInt("Toatal Coins", UnityEngine.PlayerPrefs.GetInt("Toatal Coins") - 1000);
				}
			}
			else
			{
				UnityEngine.Debug.Log("Fully Upgraded");
			}
		}

		// Re-checks the flags so that a stat which has just reached 426 clears its flag.
		this.updateBtnsVisible();
	}

	/// <summary>
	/// Same purchase rule as UpdateCarAcceleration, applied to the CarN Speed keys: 1000 coins buy
	/// 142 points, up to 426.
	/// </summary>
	public virtual void UpdateCarSpeed()
	{
		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 0)
		{
			// Car1
			if (UnityEngine.PlayerPrefs.GetInt("Car1 Speed") < 426)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Toatal Coins") >= 1000)
				{
					UnityEngine.PlayerPrefs.SetInt("Car1 Speed", UnityEngine.PlayerPrefs.GetInt("Car1 Speed") + 142);
					UnityEngine.PlayerPrefs.SetInt("Toatal Coins", UnityEngine.PlayerPrefs.GetInt("Toatal Coins") - 1000);
				}
			}
			else
			{
				UnityEngine.Debug.Log("Fully Upgraded");
			}
		}

		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 1)
		{
			// Car2
			if (UnityEngine.PlayerPrefs.GetInt("Car2 Speed") < 426)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Toatal Coins") >= 1000)
				{
					UnityEngine.PlayerPrefs.SetInt("Car2 Speed", UnityEngine.PlayerPrefs.GetInt("Car2 Speed") + 142);
					UnityEngine.PlayerPrefs.SetInt("Toatal Coins", UnityEngine.PlayerPrefs.GetInt("Toatal Coins") - 1000);
				}
			}
			else
			{
				UnityEngine.Debug.Log("Fully Upgraded");
			}
		}

		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 2)
		{
			// Car3
			if (UnityEngine.PlayerPrefs.GetInt("Car3 Speed") < 426)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Toatal Coins") >= 1000)
				{
					UnityEngine.PlayerPrefs.SetInt("Car3 Speed", UnityEngine.PlayerPrefs.GetInt("Car3 Speed") + 142);
					UnityEngine.PlayerPrefs.SetInt("Toatal Coins", UnityEngine.PlayerPrefs.GetInt("Toatal Coins") - 1000);
				}
			}
			else
			{
				UnityEngine.Debug.Log("Fully Upgraded");
			}
		}

		this.updateBtnsVisible();
	}

	/// <summary>
	/// Same purchase rule as UpdateCarAcceleration, applied to the CarN Brakes keys.
	/// </summary>
	public virtual void UpdateCarBrakes()
	{
		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 0)
		{
			// Car1
			if (UnityEngine.PlayerPrefs.GetInt("Car1 Brakes") < 426)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Toatal Coins") >= 1000)
				{
					UnityEngine.PlayerPrefs.SetInt("Car1 Brakes", UnityEngine.PlayerPrefs.GetInt("Car1 Brakes") + 142);
					UnityEngine.PlayerPrefs.SetInt("Toatal Coins", UnityEngine.PlayerPrefs.GetInt("Toatal Coins") - 1000);
				}
			}
			else
			{
				UnityEngine.Debug.Log("Fully Upgraded");
			}
		}

		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 1)
		{
			// Car2
			if (UnityEngine.PlayerPrefs.GetInt("Car2 Brakes") < 426)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Toatal Coins") >= 1000)
				{
					UnityEngine.PlayerPrefs.SetInt("Car2 Brakes", UnityEngine.PlayerPrefs.GetInt("Car2 Brakes") + 142);
					UnityEngine.PlayerPrefs.SetInt("Toatal Coins", UnityEngine.PlayerPrefs.GetInt("Toatal Coins") - 1000);
				}
			}
			else
			{
				UnityEngine.Debug.Log("Fully Upgraded");
			}
		}

		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 2)
		{
			// Car3
			if (UnityEngine.PlayerPrefs.GetInt("Car3 Brakes") < 426)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Toatal Coins") >= 1000)
				{
					UnityEngine.PlayerPrefs.SetInt("Car3 Brakes", UnityEngine.PlayerPrefs.GetInt("Car3 Brakes") + 142);
					UnityEngine.PlayerPrefs.SetInt("Toatal Coins", UnityEngine.PlayerPrefs.GetInt("Toatal Coins") - 1000);
				}
			}
			else
			{
				UnityEngine.Debug.Log("Fully Upgraded");
			}
		}

		this.updateBtnsVisible();
	}

	/// <summary>
	/// Coroutine, so it must be started with StartCoroutine. It shows the small Android spinner,
	/// yields so the spinner gets a frame to appear, and then forces a full garbage collection.
	/// MenuScript.Start stops the spinner.
	/// </summary>
	public virtual System.Collections.IEnumerator CollectGarbage()
	{
		// Indicator style and start are separate calls, and the style has to be set before the
		// indicator starts to take effect.
		UnityEngine.Handheld.SetActivityIndicatorStyle(UnityEngine.AndroidActivityIndicatorStyle.Small);
		UnityEngine.Handheld.StartActivityIndicator();
		yield return new UnityEngine.WaitForSeconds(0);
		GC.Collect();
	}

	/// <summary>
	/// Only clears flags and never sets them, so a flag cleared for one car stays false after
	/// CarNumber changes, for the life of this component.
	/// </summary>
	public virtual void updateBtnsVisible()
	{
		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 0)
		{
			// Exact match, so only a value reached in 142 steps from 0 clears the flag.
			if (UnityEngine.PlayerPrefs.GetInt("Car1 Acceleration") == 426)
			{
				this.updateVisible1 = false;
			}

			if (UnityEngine.PlayerPrefs.GetInt("Car1 Speed") == 426)
			{
				this.updateVisible2 = false;
			}

			if (UnityEngine.PlayerPrefs.GetInt("Car1 Brakes") == 426)
			{
				this.updateVisible3 = false;
			}
		}

		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 1)
		{
			if (UnityEngine.PlayerPrefs.GetInt("Car2 Acceleration") == 426)
			{
				this.updateVisible1 = false;
			}

			if (UnityEngine.PlayerPrefs.GetInt("Car2 Speed") == 426)
			{
				this.updateVisible2 = false;
			}

			if (UnityEngine.PlayerPrefs.GetInt("Car2 Brakes") == 426)
			{
				this.updateVisible3 = false;
			}
		}

		if (UnityEngine.PlayerPrefs.GetInt("CarNumber") == 2)
		{
			if (UnityEngine.PlayerPrefs.GetInt("Car3 Acceleration") == 426)
			{
				this.updateVisible1 = false;
			}

			if (UnityEngine.PlayerPrefs.GetInt("Car3 Speed") == 426)
			{
				this.updateVisible2 = false;
			}

			if (UnityEngine.PlayerPrefs.GetInt("Car3 Brakes") == 426)
			{
				this.updateVisible3 = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
