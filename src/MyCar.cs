/*
 * Drives the player's car in a lap race against four AI cars. Start reads saved preferences to
 * choose transmission, torque, skid threshold, centre of mass and a per-track constant, then
 * Update runs a countdown and afterwards applies throttle, steering and gear changes to the front
 * wheel colliders each frame. OnGUI draws the touch controls (accelerate, pause, brake, reset)
 * and, once gameFinished is set, the results table. StopCar builds finishing times for all five
 * racers, sorts them, waits two seconds, sets gameFinished and awards coins. Static fields such as
 * Go, currentCheckpoint, currentLap and carPosition are shared with other scripts.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System;

[System.Serializable]
public class MyCar : MonoBehaviour
{
	/// <summary>
	/// Set true when the countdown reaches 4; Update and OnGUI drive the car and draw controls only
	/// while it is true. Start clears it because static fields keep their values across scene
	/// loads.
	/// </summary>
	[System.NonSerialized]
	public static bool Go = false;

	public AudioClip carsound;

	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	public WheelCollider RareLeftWheel;

	public WheelCollider RareRightWheel;

	/// <summary>
	/// Throttle multiplier on motor torque: 1 accelerates, 0 coasts, -1 brakes or reverses. Update
	/// sets it in automatic mode and the OnGUI buttons set it otherwise.
	/// </summary>
	private float Value;

	public GameObject myCar;

	/// <summary>
	/// True when the "tranmission" preference is nonzero; Update then holds Value at 1 every frame.
	/// Pressing brake clears it until the button is released.
	/// </summary>
	private bool Auto;

	private Music myMusic;

	/// <summary>
	/// Per-gear multipliers indexed by CurrentGear. Update uses each entry both to scale wheel rpm
	/// into EngineRPM and to divide torque, so it needs at least one element.
	/// </summary>
	public float[] GearRatio;

	/// <summary>
	/// Speed thresholds in speedK units, read only by EngineSound; the search stops at the first
	/// entry above speedK, so entries are expected in ascending order.
	/// </summary>
	public int[] gearratio;

	private int CurrentGear = 0;

	public float EngineTorque = 3000f;

	private float MaxEngineRPM = 3000f;

	private float MinEngineRPM = 1000f;

	private float EngineRPM;

	private int AccelerateVal;

	public TextMesh Text;

	private float _originalRotX;

	private float _originalRotZ;

	/// <summary>
	/// Skid threshold chosen in Start, written back to SkiddingScript.skidAt whenever brake is not
	/// held, since braking at speed sets it to 0.
	/// </summary>
	private float carSkidAt;

	private float _originalPosX;

	private float _originalPosY;

	private float _originalPosZ;

	/// <summary>
	/// Whole seconds of Time.time when the countdown began; Update keeps refreshing it while the
	/// camera is not running, so the count starts at 3 once gameRunning turns true.
	/// </summary>
	private int countdownStart = 0;
	private int time;

	public Font textFont2;

	private int min = 0;

	private int sec = 0;

	private int fraction = 0;

	[HideInInspector]
	public float timeCount = 0f;

	public GUIText timeCounter;

	public GUIText LapCount;

	public GUIText Alert;

	public GUIText speedKm;
	/// <summary>
	/// Truncated speed from FixedUpdate, read by EngineSound for pitch bands.
	/// </summary>
	private int speedK;

	public GUIText CarPositionText;

	private bool gameFinished = false;

	private bool isPause;

	private int brakeFactor = 0;

	public Material brakeLights;

	public Transform[] checkPointArray;
	[System.NonSerialized]
	public static int currentCheckpoint = 0;
	[System.NonSerialized]
	public static int currentLap = 0;
	[System.NonSerialized]
	public static Vector3 startPos;
	private checkPoints point;
	[System.NonSerialized]
	public static int carPositionIndicator = 0;
	[System.NonSerialized]
	public static int carPosition = 0;
	[HideInInspector]
	public bool wrongWay;

	[HideInInspector]
	public bool poistionDisplay = true;

	public float throttle;

	/// <summary>
	/// Set by OnCollisionStay when a contact belongs to a wheel transform and cleared on any
	/// collision exit; the brake skid only applies while it is true.
	/// </summary>
	private bool hasWheelContact = false;

	public Transform frontLeftWheel;

	public Transform frontRightWheel;

	public Transform backLeftWheel;

	public Transform backRightWheel;

	/// <summary>
	/// Five finish times, indices 0 to 3 for the AI cars and 4 for the player, sorted ascending by
	/// StopCar before it sets gameFinished, which the results screen needs.
	/// </summary>
	private UnityScript.Lang.Array positionArray = new UnityScript.Lang.Array();

	/// <summary>
	/// Maps each finish time to a racer name. Hashtable.Add throws on a key already present, and
	/// StopCar nudges AI times that match the player's so those keys differ.
	/// </summary>
	private Hashtable newHash = new Hashtable();

	private object finishedTime;

	private AI_Script AICar;

	private AI_Script1 AICar2;

	private AI_Script2 AICar3;

	private AI_Script3 AICar4;

	private MiniCameraScript miniCamer;

	[System.NonSerialized]
	public static bool gamePause = false;

	/// <summary>
	/// Per-track constant from Start; StopCar gives unfinished AI cars an estimated time of
	/// timeCount plus checkNumber minus their position.
	/// </summary>
	private float checkNumber;

	public float distanceTravelled;

	/// <summary>
	/// Reference resolution for OnGUI; rects are laid out for 1024x768 and scaled, so a 2048x1536
	/// screen gives scale (2, 2).
	/// </summary>
	private float originalWidth = 1024f;

	private float originalHeight = 768f;

	private Vector3 scale;

	public GUISkin skin;

	public GUISkin resetSkin;

	public GUISkin brakeSkin;

	public GUISkin pauseSkin;

	public GUISkin finishSkin;

	public GUISkin trophySkin;
	private bool showTrophy = false;

	private UnityScript.Lang.Array CarPosition = new UnityScript.Lang.Array();

	private bool displayCarPosition;

	private FXSound myFxSound;

	private Music myFxbackground;

	public virtual void  Start ()
	{
		// Caches the sound objects, resets the static race state and picks car parameters from
		// preferences; this must run before Update drives the car.
		print ("my cra start");
		myFxSound = (FXSound)FindObjectOfType(typeof(FXSound));
		myFxbackground = (Music)FindObjectOfType(typeof(Music));
		showTrophy = false;
		if (PlayerPrefs.GetInt("tranmission") == 0) {
			Auto = false;
		}
		else {
			Auto = true;
		}
		Go = false;
		displayCarPosition = true;
		Resources.UnloadUnusedAssets();
		gamePause = false;
		// Cars 3, 4 and 5 skid only from 15 upward, the others from 12.
		if (PlayerPrefs.GetInt("CarNumber") == 3 || PlayerPrefs.GetInt("CarNumber") == 4 || PlayerPrefs.GetInt("CarNumber") == 5)
		{
			SkiddingScript.skidAt = 15f;
		}
		else
		{
			SkiddingScript.skidAt = 12f;
		}
		carSkidAt = SkiddingScript.skidAt;
		// Reads the same CarNumber and SelectedTrack preferences as the torque choice below.
		setCenterOfMass();
		Handheld.StopActivityIndicator();
		// Static counters survive a scene reload, so a replay would otherwise start with the
		// previous race's lap and checkpoint.
		currentLap = 0;
		currentCheckpoint = 0;
		carPositionIndicator = 0;
		_originalRotX = this.transform.eulerAngles.x;
		_originalRotZ = this.transform.eulerAngles.z;
		_originalPosX = this.transform.position.x;
		_originalPosY = this.transform.position.y;
		_originalPosZ = this.transform.position.z;
		countdownStart = (int)Time.time;
		startPos = this.transform.position;
		AICar = (AI_Script)FindObjectOfType(typeof(AI_Script));
		AICar2 = (AI_Script1)FindObjectOfType(typeof(AI_Script1));
		AICar3 = (AI_Script2)FindObjectOfType(typeof(AI_Script2));
		AICar4 = (AI_Script3)FindObjectOfType(typeof(AI_Script3));
		miniCamer = (MiniCameraScript)FindObjectOfType(typeof(MiniCameraScript));
		AccelerateVal = 35;
		int carNumer = PlayerPrefs.GetInt("CarNumber");
		// Car numbers outside 0 to 5 leave EngineTorque at its serialized value; car 4 gets less
		// torque on track 1.
		if (carNumer == 0)
		{
			EngineTorque = 400f;
		}
		else if (carNumer == 1)
		{
			EngineTorque = 400f;
		}
		else if (carNumer == 2)
		{
			EngineTorque = 400f;
		}
		else if (carNumer == 3)
		{
			EngineTorque = 550f;
		}
		else if (carNumer == 4)
		{
			if (PlayerPrefs.GetInt("SelectedTrack") == 1)
			{
				EngineTorque = 800f;
			}
			else
			{
				EngineTorque = 900f;
			}
		}
		else if (carNumer == 5)
		{
			EngineTorque = 650f;
		}
		brakeFactor = 1500;
		if (PlayerPrefs.GetInt("SelectedTrack") == 0)
		{
			checkNumber = 124.2f;
		}
		else if (PlayerPrefs.GetInt("SelectedTrack") == 1)
		{
			checkNumber = 225.2f;
		}
		else
		{
			checkNumber = 310.2f;
		}
		// The stored integer becomes the shadow distance directly.
		QualitySettings.shadowDistance = PlayerPrefs.GetInt("Quality Settings");
	}

	public virtual void  Update ()
	{
		// Runs every frame, including during the countdown and after the finish.
		EngineSound();
		if (!CarCamera.gameRunning)
		{
			countdownStart = (int)Time.time;
		}
		else
		{
			if (!Go)
			{
				// With countdownStart 10 and Time.time 11.5, time is 1 and the text shows 2; at 3
				// it shows "Go!" and at 4 the race starts.
				time = (int)(Time.time - countdownStart);
				Text.text = 3 - time + string.Empty;
				if (time == 3)
				{
					Text.text = "Go!";
				}
				if (time == 4)
				{
					Text.text = string.Empty;
					Go = true;
					Music.car_SoundPitch = 0;
				}
			}
			if (Go)
			{
				if (Auto)
				{
					Value = 1f;
				}
				if (!gameFinished)
				{
					// A negative dot product of the checkpoint's forward and the car's forward
					// means the car faces more than 90 degrees away from it. currentCheckpoint
					// must stay within checkPointArray.
					if (Vector3.Dot(this.checkPointArray[currentCheckpoint].transform.forward, myCar.transform.forward) >= 0f)
					{
						wrongWay = false;
						Alert.text = string.Empty;
					}
					else
					{
						wrongWay = true;
						Alert.text = "Wrong Way";
					}
				}
				// time stops updating once Go is true, so it stays at 4 and the race clock starts
				// at zero on the "Go!" frame. For example, with countdownStart = 10 and Time.time =
				// 20, timeCount = 20 - 4 - 10 = 6 seconds.
				timeCount = Time.time - time - countdownStart;
				// For timeCount 75.37 this gives min 1, sec 15, fraction 37, shown as 01:15:37.
				min = (int)(timeCount / 60f);
				sec = (int)(timeCount % 60f);
				fraction = (int)(timeCount * 100 % 100f);
				if (!gameFinished)
				{
					timeCounter.text = string.Format("{0:00}:{1:00}:{2:00}", min, sec, fraction);
					DisplayCarPosition();
				}
				else
				{
					timeCounter.text = string.Empty;
				}
				Vector3 tilt = Vector3.zero;
				// Tilt steering: acceleration.x 0.5 at deltaTime 0.02 gives 0.5*100*0.02/6 ≈
				// 0.167, and with AccelerateVal 35 about 5.8 degrees of steer.
				tilt.x = Input.acceleration.x * 100 * Time.deltaTime / 6;
				// Drag grows with speed: at 50 units per second drag is 0.2.
				rigidbody.drag = rigidbody.velocity.magnitude / 250f;
				// Averages both front wheels; in gear 0 with ratio 4 and 800 rpm this is 3200,
				// which triggers an upshift.
				EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
				ShiftGears();
				print ("doof");
				FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 0.95f;
				FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 0.95f;
				FrontLeftWheel.steerAngle = AccelerateVal * tilt.x;
				FrontRightWheel.steerAngle = AccelerateVal * tilt.x;
				// Only the front wheels are driven: torque 400, ratio 4 and Value 1 give 100 per
				// wheel; Value -1 gives the same torque backwards.
				FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Value;
				FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Value;
				// Off Android, axis input replaces tilt steering with up to 15 degrees either way.
				if (!gameFinished && Application.platform != RuntimePlatform.Android)
				{
					FrontLeftWheel.steerAngle = 15 * Input.GetAxis("Horizontal");
					FrontRightWheel.steerAngle = 15 * Input.GetAxis("Horizontal");
				}
				// On track 0, two specific carPosition values switch drag to 1.4 above a speed
				// limit (40 or 30) and 0.4 below it.
				if (PlayerPrefs.GetInt("SelectedTrack") == 0)
				{
					if (carPosition == 76)
					{
						if (rigidbody.velocity.magnitude <= 40f)
						{
							rigidbody.drag = 0.4f;
						}
						else
						{
							rigidbody.drag = 1.4f;
						}
					}
					else if (carPosition == 123)
					{
						if (rigidbody.velocity.magnitude <= 30f)
						{
							rigidbody.drag = 0.4f;
						}
						else
						{
							rigidbody.drag = 1.4f;
						}
					}
					else
					{
						rigidbody.drag = rigidbody.velocity.magnitude / 250f;
					}
				}
				if (!displayCarPosition)
				{
					CarPositionText.text = string.Empty;
				}
			}
		}
	}

	public virtual void  ShiftGears ()
	{
		// Upshift scans from gear 0 and takes the first ratio that keeps front-left wheel rpm
		// times ratio below MaxEngineRPM; with ratios {4,3,2} and 800 rpm, gear 0 gives 3200 and
		// gear 1 gives 2400, so gear 1 is chosen. If no gear fits, the current gear stays.
		// Downshift scans from the top for the first ratio that gives more than MinEngineRPM.
		int AppropriateGear;
		if (EngineRPM >= MaxEngineRPM)
		{
			AppropriateGear = CurrentGear;
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
				{
					AppropriateGear = i;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
		if (EngineRPM <= MinEngineRPM)
		{
			AppropriateGear = CurrentGear;
			for (int j = GearRatio.Length - 1; j >= 0; j--)
			{
				if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM)
				{
					AppropriateGear = j;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
	}

	public virtual void  OnGUI ()
	{
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		// Saved so the scaled matrix does not leak into other OnGUI calls; it is restored at the
		// end.
		Matrix4x4 svMat = GUI.matrix;
		GUI.skin = skin;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		// Nothing is drawn before Go or while the pause menu is shown.
		if (Go && !PauseController.showPauseMenu)
		{
			AudioListener.pause = false;
			if (!gameFinished)
			{
				GUI.Box(new Rect(scale.x + 1f, scale.y + 0f, originalWidth, originalHeight), string.Empty);
				// Accelerate button exists only in manual mode; RepeatButton is true on every
				// frame it is held, and releasing it sets Value to 0.
				if (PlayerPrefs.GetInt("tranmission") == 0)
				{
					if (GUI.RepeatButton(new Rect(scale.x + 885f, scale.y + 570f, 95f, 173f), string.Empty))
					{
						if (!gameFinished && !gamePause)
						{
							Value = 1f;
						}
					}
					else
					{
						Value = 0f;
					}
				}
				GUI.skin = pauseSkin;
				if (GUI.RepeatButton(new Rect(scale.x - 1, scale.y + 450f, 64f, 64f), string.Empty) && !gamePause)
				{
					Music.car_SoundPitch = 0;
					PauseController.showPauseMenu = true;
				}
				GUI.skin = brakeSkin;
				// Holding brake sets Value to -1 and clears Auto so Update stops forcing full
				// throttle. Above speed 15 with a wheel touching, the skid threshold drops to 0
				// and drag rises to 4.
				if (GUI.RepeatButton(new Rect(scale.x + 35f, scale.y + 600f, 95f, 139f), string.Empty))
				{
					if (!gameFinished && !gamePause)
					{
						brakeLights.SetFloat("_Intensity", Mathf.Abs(1f));
						Auto = false;
						Value = -1f;
						if (hasWheelContact && Go)
						{
							if (rigidbody.velocity.magnitude > 15)
							{
								SkiddingScript.skidAt = 0;
								rigidbody.drag = 4f;
							}
						}
					}
				}
				else
				{
					// Runs on every frame brake is not held, so releasing it restores the lights,
					// the skid threshold and, in automatic mode, Auto at once.
					brakeLights.SetFloat("_Intensity", Mathf.Abs(0f));
					SkiddingScript.skidAt = carSkidAt;
					if (PlayerPrefs.GetInt("tranmission") == 1)
					{
						Auto = true;
					}
				}
				GUI.skin = resetSkin;
				// Reset zeroes the x and z components of the rotation quaternion, lifts the car
				// 0.1, then turns it to match the current checkpoint's rotation.
				if (GUI.Button(new Rect(scale.x + 960f, scale.y + 450f, 64f, 64f), string.Empty))
				{
					Quaternion rotation = this.transform.rotation;
					rotation.z = 0;
					this.transform.rotation = rotation;
					rotation = this.transform.rotation;
					rotation.x = 0;
					this.transform.rotation = rotation;
					this.transform.Translate(0, 0.1f, 0);
					rigidbody.MoveRotation(this.checkPointArray[currentCheckpoint].transform.rotation);
				}
				GUI.Label(new Rect(100f, 42f, 20f, 50f), LapCount.text);
				GUI.Label(new Rect(110f, 42f, 20f, 50f), "/" + PlayerPrefs.GetInt("NumberofLap"));
				GUI.Label(new Rect(920f, 42f, 100f, 50f), timeCounter.text);
				GUI.Label(new Rect(100f, 95f, 100f, 50f), CarPositionText.text);
				GUIStyle style = new GUIStyle();
        		style.font = textFont2;
        		style.normal.textColor = Color.white;
				GUI.Label(new Rect(915f, 120, 10, 200), speedKm.text, style);
			}
			else
			{
				// Finish screen: stops all four AI cars each frame and lists racers in sorted time
				// order.
				AICar.stopCar();
				AICar2.stopCar();
				AICar3.stopCar();
				AICar4.stopCar();
				Speedo.game = true;
				GUI.skin = resetSkin;
				GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty);
				GUI.skin = finishSkin;
				if (GUI.Button(new Rect(scale.x + 200f, scale.y + 600f, 180f, 55f), "REPLAY"))
				{
					unlockTracks();
					CarCamera.gameRunning = false;
					Go = false;
					Application.LoadLevel(Application.loadedLevel);
				}
				if (GUI.Button(new Rect(scale.x + 200f, scale.y + 680f, 180f, 55f), "MAIN MENU"))
				{
					unlockTracks();
					CarCamera.gameRunning = false;
					Go = false;
					Loading.levelName = "MainMenu";
					Application.LoadLevel("Loading");
				}
				GUI.skin = brakeSkin;
				// Each row looks up the racer name by its time, so positionArray and newHash must
				// already hold all five entries.
				GUI.Label(new Rect(120f, 192f, 500f, 200f), newHash[positionArray[0]].ToString());
				GUI.Label(new Rect(120f, 257f, 500f, 200f), newHash[positionArray[1]].ToString());
				GUI.Label(new Rect(120f, 326f, 500f, 200f), newHash[positionArray[2]].ToString());
				GUI.Label(new Rect(120f, 393f, 500f, 200f), newHash[positionArray[3]].ToString());
				GUI.Label(new Rect(120f, 458f, 500f, 200f), newHash[positionArray[4]].ToString());
				float raceTime = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(positionArray[0]);
				int _min = (int)(raceTime / 60f);
				int _sec = (int)(raceTime % 60f);
				int _fraction = (int)(raceTime * 100 % 100f);
				GUI.Label(new Rect(420f, 192f, 500f, 200f), string.Format("{0:00}:{1:00}:{2:00}", _min, _sec, _fraction));
				raceTime = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(positionArray[1]);
				_min = (int)(raceTime / 60f);
				_sec = (int)(raceTime % 60f);
				_fraction = (int)(raceTime * 100 % 100f);
				GUI.Label(new Rect(420f, 257f, 500f, 200f), string.Format("{0:00}:{1:00}:{2:00}", _min, _sec, _fraction));
				raceTime = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(positionArray[2]);
				_min = (int)(raceTime / 60f);
				_sec = (int)(raceTime % 60f);
				_fraction = (int)(raceTime * 100 % 100f);
				GUI.Label(new Rect(420f, 326f, 500f, 200f), string.Format("{0:00}:{1:00}:{2:00}", _min, _sec, _fraction));
				raceTime = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(positionArray[3]);
				_min = (int)(raceTime / 60f);
				_sec = (int)(raceTime % 60f);
				_fraction = (int)(raceTime * 100 % 100f);
				GUI.Label(new Rect(420f, 393f, 500f, 200f), string.Format("{0:00}:{1:00}:{2:00}", _min, _sec, _fraction));
				raceTime = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(positionArray[4]);
				_min = (int)(raceTime / 60f);
				_sec = (int)(raceTime % 60f);
				_fraction = (int)(raceTime * 100 % 100f);
				GUI.Label(new Rect(420f, 458f, 500f, 200f), string.Format("{0:00}:{1:00}:{2:00}", _min, _sec, _fraction));
				LapCount.text = string.Empty;
				Alert.text = string.Empty;
				CarPositionText.text = string.Empty;
				GUI.skin = trophySkin;
                // showTrophy is set only when the player placed first.
                if (showTrophy)
                   GUI.Box(new Rect(scale.x + 700f, scale.y + 456f, 197f, 256f), string.Empty);
                // The unlock message shows while the next track's flag is still 0; unlockTracks
                // sets it only when REPLAY or MAIN MENU is pressed.
                if (PlayerPrefs.GetInt("SelectedTrack") == 0 && PlayerPrefs.GetInt("2ndTrack") == 0)
				   GUI.Label(new Rect(scale.x + 600f, scale.y + 256f, 500f, 256f), "Desert Track is UnLocked");
                if (PlayerPrefs.GetInt("SelectedTrack") == 1 && PlayerPrefs.GetInt("3rdTrack") == 0)
				   GUI.Label(new Rect(scale.x + 600f, scale.y + 256f, 500f, 256f), "City Track is UnLocked");
			}
		}
		GUI.matrix = svMat;
	}

	public virtual IEnumerator  resetCar ()
	{
		// After five seconds, if the rotation quaternion's z is outside ±0.1, x and z Euler angles
		// return to their starting values and the heading is kept.
		yield return new WaitForSeconds(5f);
		if (myCar.rigidbody.rotation.z <= 0.1f && myCar.rigidbody.rotation.z >= -0.1f)
		{
		}
		else
		{
			this.transform.rotation = Quaternion.Euler(new Vector3(_originalRotX, this.transform.eulerAngles.y, _originalRotZ));
		}
	}

	public virtual IEnumerator  StopCar ()
	{
		displayCarPosition = false;
		carPositionIndicator = 0;
		// The player's time is boxed here and later compared with the sorted entries to find the
		// player's rank.
		finishedTime = timeCount;
		poistionDisplay = false;
		// A nonzero RaceFinishTime means that AI finished; if it equals the player's time, or this
		// AI's equals AI_Script1's, 0.05 is added.
		if (AI_Script.RaceFinishTime != 0)
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(AI_Script.RaceFinishTime, finishedTime) || AI_Script.RaceFinishTime == AI_Script1.RaceFinishTime)
			{
				AI_Script.RaceFinishTime += 0.05f;
			}
			positionArray[0] = AI_Script.RaceFinishTime;
		}
		else
		{
			// Estimate for an unfinished AI: timeCount 100, checkNumber 124.2, position 120 give
			// 104.21. The extra .01 to .04 differ per car.
			positionArray[0] = timeCount + (checkNumber - AI_Script.position) + 0.01f;
		}
		if (AI_Script1.RaceFinishTime != 0)
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(AI_Script1.RaceFinishTime, finishedTime))
			{
				AI_Script1.RaceFinishTime += 0.06f;
			}
			positionArray[1] = AI_Script1.RaceFinishTime;
		}
		else
		{
			positionArray[1] = timeCount + (checkNumber - AI_Script1.position) + 0.02f;
		}
		if (AI_Script2.RaceFinishTime != 0)
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(AI_Script2.RaceFinishTime, finishedTime))
			{
				AI_Script2.RaceFinishTime += 0.07f;
			}
			positionArray[2] = AI_Script2.RaceFinishTime;
		}
		else
		{
			positionArray[2] = timeCount + (checkNumber - AI_Script2.position) + 0.03f;
		}
		if (AI_Script3.RaceFinishTime != 0)
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(AI_Script3.RaceFinishTime, finishedTime))
			{
				AI_Script3.RaceFinishTime += 0.08f;
			}
			positionArray[3] = AI_Script3.RaceFinishTime;
		}
		else
		{
			positionArray[3] = timeCount + (checkNumber - AI_Script3.position) + 0.04f;
		}
		positionArray[4] = finishedTime;
		// Keys are added before sorting; after sorting, index 0 is the fastest time.
		newHash.Add(positionArray[4], "Player");
		newHash.Add(positionArray[0], "Falcon");
		newHash.Add(positionArray[1], "Viper");
		newHash.Add(positionArray[2], "Cobra");
		newHash.Add(positionArray[3], "Hawk");
		positionArray.sort();
		// This local brakeFactor hides the field; the force opposes the current velocity.
		int brakeFactor = 10000;
		rigidbody.AddForce(-brakeFactor * rigidbody.velocity);
		// The car slows for two seconds before the results screen appears and the car is stopped.
		yield return new WaitForSeconds(2);
		gameFinished = true;
		rigidbody.velocity = Vector3.zero;
		// finishedTime is one of the five sorted entries, so its slot gives the rank: 1500 coins
		// and a win for first, 700 second, 500 third, 200 otherwise.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(finishedTime, positionArray[0]))
		{
			int raceWin = PlayerPrefs.GetInt("Race Wins");
			raceWin++;
			PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") + 1500);
			showTrophy = true;
			PlayerPrefs.SetInt("Race Wins", raceWin);
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(finishedTime, positionArray[1]))
		{
			PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") + 700);
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(finishedTime, positionArray[2]))
		{
			PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") + 500);
		}
		else
		{
			PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") + 200);
		}
	}

	public virtual void  OnTriggerEnter ( Collider col  )
	{
		// Clears the wrong-way alert when checkPoints reports a collision.
		if (checkPoints.collide)
		{
			Alert.text = string.Empty;
		}
		// Hitting the object named "TerrainAndTrees" starts PutOnTrack.
		if (col.gameObject.name == "TerrainAndTrees")
		{
			StartCoroutine(PutOnTrack());
		}
	}

	public virtual void  DisplayCarPosition ()
	{
		if (poistionDisplay)
		{
			// Sorts the four AI progress values each frame. With AI values {10,20,30,40} and the
			// player at 25, the player lies between secondLowest and secondHighest and shows
			// "3/5". Comparisons are strict, so an exact tie leaves the previous text.
			CarPosition[0] = AI_Script.carPosition;
			CarPosition[1] = AI_Script1.carPosition;
			CarPosition[2] = AI_Script2.carPosition;
			CarPosition[3] = AI_Script3.carPosition;
			CarPosition.sort();
			int lowest = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(CarPosition[0]);
			int secondLowest = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(CarPosition[1]);
			int secondHighest = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(CarPosition[2]);
			int highest = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(CarPosition[3]);
			if (carPositionIndicator > highest)
			{
				CarPositionText.text = "1/5";
			}
			if (carPositionIndicator < lowest)
			{
				if (!gameFinished)
				{
					CarPositionText.text = "5/5";
				}
				else
				{
					CarPositionText.text = string.Empty;
				}
			}
			if ((carPositionIndicator < highest) && (carPositionIndicator > secondHighest))
			{
				CarPositionText.text = "2/5";
			}
			if ((carPositionIndicator < secondHighest) && (carPositionIndicator > secondLowest))
			{
				CarPositionText.text = "3/5";
			}
			if ((carPositionIndicator < secondLowest) && (carPositionIndicator > lowest))
			{
				CarPositionText.text = "4/5";
			}
		}
		else
		{
			CarPositionText.text = string.Empty;
		}
	}

	public virtual void  UpDateLap ( int lap  )
	{
		// Also recomputes the clock fields from timeCount.
		LapCount.text = lap.ToString();
		min = (int)(timeCount / 60f);
		sec = (int)(timeCount % 60f);
		fraction = (int)(timeCount * 100 % 100f);
	}

	public virtual void  DisplayFinishPosition ()
	{
	}

	public virtual void  OnCollisionStay ( Collision collision  )
	{
		// Each contact on a wheel's collider transform marks the car as grounded.
		ContactPoint[] contacts = collision.contacts;
		for (int i = 0; i < contacts.Length; i++)
		{
			if (contacts[i].thisCollider.transform == frontLeftWheel)
			{
				hasWheelContact = true;
			}
			if (contacts[i].thisCollider.transform == frontRightWheel)
			{
				hasWheelContact = true;
			}
			if (contacts[i].thisCollider.transform == backLeftWheel)
			{
				hasWheelContact = true;
			}
			if (contacts[i].thisCollider.transform == backRightWheel)
			{
				hasWheelContact = true;
			}
		}
	}

	public virtual void  OnCollisionExit ( Collision collisionInfo  )
	{
		// Any exit clears the flag; the next OnCollisionStay sets it again while a wheel still
		// touches.
		hasWheelContact = false;
	}

	public virtual IEnumerator  PutOnTrack ()
	{
		// Stops the car, then after two seconds places it at checkPoints.playerTransform's
		// position; that second assignment is the one that remains.
		transform.rigidbody.velocity = Vector3.zero;
		yield return new WaitForSeconds(2);
		this.transform.position = new Vector3(_originalPosX, _originalPosY, _originalPosZ);
		this.transform.position = new Vector3(checkPoints.playerTransform.position.x, checkPoints.playerTransform.position.y, checkPoints.playerTransform.position.z);
	}

	public virtual IEnumerator  LoadLevelZero ()
	{
		// Shows an activity indicator, yields once, then loads scene 0; Start stops the indicator
		// in the next scene.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
		Application.LoadLevel(0);
	}

	public virtual void  FixedUpdate ()
	{
		// Speed magnitude times 2.237, truncated: 10 units per second gives 22.
		speedK = (int)(rigidbody.velocity.magnitude * 2.237f);
		speedKm.text = speedK.ToString();
	}

	public virtual void  setCenterOfMass ()
	{
		// Sets the centre of mass by car and, for cars 2, 4 and 5, by track; other car numbers
		// keep the centre the rigidbody computes itself.
		int selCar = PlayerPrefs.GetInt("CarNumber");
		if (selCar == 0)
		{
			rigidbody.centerOfMass = new Vector3(0f, 0.1f, 1f);
		}
		else if (selCar == 1)
		{
			rigidbody.centerOfMass = new Vector3(0.7f, 0.1f, 1f);
		}
		else if (selCar == 2)
		{
			if (PlayerPrefs.GetInt("SelectedTrack") == 0)
			{
				rigidbody.centerOfMass = new Vector3(0.7f, 0.05f, 1f);
			}
			else
			{
				rigidbody.centerOfMass = new Vector3(0.7f, 0.05f, 0.5f);
			}
		}
		else if (selCar == 3)
		{
			rigidbody.centerOfMass = new Vector3(1f, 0f, 1f);
		}
		else if (selCar == 4)
		{
			if (PlayerPrefs.GetInt("SelectedTrack") == 2)
			{
				rigidbody.centerOfMass = new Vector3(0f, 0.05f, 1f);
			}
			else
			{
				rigidbody.centerOfMass = new Vector3(0f, 0.1f, 0.06f);
			}
		}
		else if (selCar == 5)
		{
			if (PlayerPrefs.GetInt("SelectedTrack") == 0)
			{
				rigidbody.centerOfMass = new Vector3(0.9f, 0.05f, 1f);
			}
			else
			{
				rigidbody.centerOfMass = new Vector3(1f, 0.05f, 1f);
			}
		}
	}

	public virtual void  unlockTracks ()
	{
		// Finishing track 0 unlocks "2ndTrack" and track 1 unlocks "3rdTrack"; other tracks unlock
		// nothing, and a flag already set is left as is.
		int trackNumber = PlayerPrefs.GetInt("SelectedTrack");
		if (trackNumber == 0)
		{
			if (PlayerPrefs.GetInt("2ndTrack") == 0)
			{
				PlayerPrefs.SetInt("2ndTrack", 1);
			}
		}
		else if (trackNumber == 1)
		{
			if (PlayerPrefs.GetInt("3rdTrack") == 0)
			{
				PlayerPrefs.SetInt("3rdTrack", 1);
			}
		}
	}

	public virtual void  EngineSound ()
	{
		// Finds the first threshold above speedK and sets pitch to 1 plus the fraction of the way
		// through that band: with {20,40,60} and speedK 30, the band is 20 to 40 and pitch is 1.5.
		int x = 0;
		while (x < gearratio.Length)
		{
			if (gearratio[x] > speedK)
			{
				break;
			}
			x += 1;
		}
		float lowerLimit = 0;
		float upperLimit = 0;
		if (x == 0)
		{
			lowerLimit = 0;
		}
		else
		{
			lowerLimit = gearratio[x - 1];
		}
		upperLimit = gearratio[x];
		float enginePitch = ((speedK - lowerLimit) / (upperLimit - lowerLimit)) + 1;
		audio.pitch = enginePitch;
	}

	public virtual void  Main ()
	{
	}
}
