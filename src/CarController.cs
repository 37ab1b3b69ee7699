/*
 * Drives the player's car during a race and draws its touch HUD. Start reads PlayerPrefs for
 * transmission, car and track, finds the music, speedometer and the four AI scripts in the scene,
 * and sets torque and centre of mass. Update runs a three-second countdown once
 * CarCamera.gameRunning is true, then sets Go. After that, each frame it applies throttle (Value),
 * tilt steering, gear shifting and drag, while OnGUI sets Value from the accelerator and brake
 * buttons. StopCar builds the finishing table that OnGUI shows once gameFinished is set, and Start
 * resets the public static race fields because other scripts can read them.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarController : MonoBehaviour
{
	/// <summary>
	/// Set when the countdown reaches 4 seconds. Update drives the car and OnGUI draws the HUD only
	/// while it is true, and the replay and main-menu buttons clear it.
	/// </summary>
	[NonSerialized]
	public static bool Go;

	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	public WheelCollider RareLeftWheel;

	public WheelCollider RareRightWheel;

	/// <summary>
	/// Throttle factor multiplied into motor torque: 1 to accelerate (forced every frame when
	/// Auto), 0 when the accelerator is released, -1 while braking.
	/// </summary>
	private float Value;

	public GameObject myCar;

	private Speedo SpeedMeter;

	/// <summary>
	/// True when PlayerPrefs "tranmission" is nonzero. The brake button clears it only while held.
	/// </summary>
	private bool Auto;

	private Music myMusic;

	/// <summary>
	/// Indexed by CurrentGear. Motor torque is divided by the entry and wheel rpm is multiplied by
	/// it, so the array must not be empty and entries should be nonzero.
	/// </summary>
	public float[] GearRatio;

	private int CurrentGear;

	public float EngineTorque;

	private float MaxEngineRPM;

	private float MinEngineRPM;

	private float EngineRPM;

	private int AccelerateVal;

	public TextMesh Text;

	private float _originalRotX;

	private float _originalRotZ;

	private float _originalPosX;

	private float _originalPosY;

	private float _originalPosZ;

	/// <summary>
	/// Whole-second Time.time at which the countdown began.
	/// </summary>
	private int countdownStart;

	/// <summary>
	/// Whole seconds since countdownStart. It stays at 4 once Go is set, and timeCount subtracts
	/// it.
	/// </summary>
	private int time;

	public Font textFont2;

	private int min;

	private int sec;

	private int fraction;

	[HideInInspector]
	public float timeCount;

	public GUIText timeCounter;

	public GUIText LapCount;

	public GUIText Alert;

	public GUIText speedKm;

	private int speedK;

	public GUIText CarPositionText;

	private bool gameFinished;

	private bool isPause;

	private int brakeFactor;

	public Material brakeLights;

	/// <summary>
	/// Indexed by currentCheckpoint. Update compares the current entry's forward with the car's to
	/// raise the wrong-way alert.
	/// </summary>
	public Transform[] checkPointArray;

	[NonSerialized]
	public static int currentCheckpoint;

	[NonSerialized]
	public static int currentLap;

	[NonSerialized]
	public static Vector3 startPos;

	private checkPoints point;

	/// <summary>
	/// The player's progress value, ranked against the AI scripts' carPosition values in
	/// DisplayCarPosition.
	/// </summary>
	[NonSerialized]
	public static int carPositionIndicator;

	[NonSerialized]
	public static int carPosition;

	[HideInInspector]
	public bool wrongWay;

	[HideInInspector]
	public bool poistionDisplay = true;

	public float throttle;

	private bool hasWheelContact;

	public Transform frontLeftWheel;

	public Transform frontRightWheel;

	public Transform backLeftWheel;

	public Transform backRightWheel;

	/// <summary>
	/// Five finishing times, four AI slots and then the player in slot 4. StopCar fills and sorts
	/// them ascending, and OnGUI reads slots 0 to 4.
	/// </summary>
	private UnityScript.Lang.Array positionArray = new UnityScript.Lang.Array();

	/// <summary>
	/// Maps each finishing time to a racer's display name, so the sorted times give names in
	/// finishing order. Hashtable.Add throws on an equal key, which is why StopCar nudges times
	/// that tie.
	/// </summary>
	private Hashtable newHash = new Hashtable();

	private object finishedTime;

	private AI_Script AICar;

	private AI_Script1 AICar2;

	private AI_Script2 AICar3;

	private AI_Script3 AICar4;

	private MiniCameraScript miniCamer;

	[NonSerialized]
	public static bool gamePause;

	/// <summary>
	/// Used in StopCar: timeCount + (checkNumber - position) gives a time for an AI car with no
	/// RaceFinishTime.
	/// </summary>
	private float checkNumber;

	public float distanceTravelled;

	public Vector3 lastPosition;

	public Vector3 lastPositionn = Vector3.zero;

	/// <summary>
	/// Layout size of every GUI rect. OnGUI scales from 2048x1536 to the real screen.
	/// </summary>
	private float originalWidth = 2048f;

	private float originalHeight = 1536f;

	private Vector3 scale;

	public GUISkin skin;

	public GUISkin resetSkin;

	public GUISkin brakeSkin;

	public GUISkin pauseSkin;

	public GUISkin finishSkin;

	public GUISkin trophySkin;

	private bool showTrophy;

	/// <summary>
	/// Scratch list of the four AI carPosition values, refilled and sorted on each
	/// DisplayCarPosition call.
	/// </summary>
	private UnityScript.Lang.Array CarPosition = new UnityScript.Lang.Array();

	public bool displayCarPosition;

	public CarController()
	{
		EngineTorque = 3000f;
		MaxEngineRPM = 3000f;
		MinEngineRPM = 1000f;
	}

	public virtual void Start() {
		showTrophy = false;
		// 0 means manual, where the on-screen accelerator sets Value. Any other value is
		// automatic.
		if (PlayerPrefs.GetInt("tranmission") == 0) Auto = false; else Auto = true;
		myMusic = (Music) FindObjectOfType(typeof(Music));
		myMusic.SendMessage("gamePlaySound");
		myMusic.SendMessage("playCarSound");
		// Static fields keep their values across scene reloads, so the race flags and counters are
		// reset here.
		Go = false;
		displayCarPosition = true;
		Resources.UnloadUnusedAssets();
		gamePause = false;
		SkiddingScript.skidAt = 10.0f;
		setCenterOfMass();
		Handheld.StopActivityIndicator();
		currentLap = 0;
		currentCheckpoint = 0;
		carPositionIndicator = 0;
		_originalRotX = transform.eulerAngles.x;
		_originalRotZ = transform.eulerAngles.z;
		_originalPosX = transform.position.x;
		_originalPosY = transform.position.y;
		_originalPosZ = transform.position.z;
		SpeedMeter = (Speedo) FindObjectOfType(typeof(Speedo));
		countdownStart = (int) Time.time;
		startPos = transform.position;
		AICar = (AI_Script) FindObjectOfType(typeof(AI_Script));
		AICar2 = (AI_Script1) FindObjectOfType(typeof(AI_Script1));
		AICar3 = (AI_Script2) FindObjectOfType(typeof(AI_Script2));
		AICar4 = (AI_Script3) FindObjectOfType(typeof(AI_Script3));
		miniCamer = (MiniCameraScript) FindObjectOfType(typeof(MiniCameraScript));
		lastPosition = transform.position;
		AccelerateVal = 40;
		int carNumber = PlayerPrefs.GetInt("CarNumber");
		// Any CarNumber outside 0 to 5 keeps the constructor's torque of 3000.
		if (carNumber == 0) EngineTorque = 450; else if (carNumber == 1) EngineTorque = 400; else if (carNumber == 2) EngineTorque = 400; else if (carNumber == 3) EngineTorque = 550; else if (carNumber == 4) EngineTorque = 750; else if (carNumber == 5) EngineTorque = 650;
		brakeFactor = 1500;
		// Track 0 uses 124.2 and every other track 225.2.
		if (PlayerPrefs.GetInt("SelectedTrack") == 0) checkNumber = 124.2f; else checkNumber = 225.2f;
		myMusic.SendMessage("adjustVolume");
	}

	public virtual void Update()
	{
		// While the race is not running, countdownStart keeps following the clock, so the countdown
		// starts from the frame gameRunning becomes true.
		if (!CarCamera.gameRunning)
		{
			countdownStart = (int) Time.time;
		}
		else
		{
			if (!Go)
			{
				// time values 0, 1 and 2 show 3, 2 and 1. At 3 the text shows "Go!", and at 4 it
				// clears and driving begins.
				time = (int)(Time.time - countdownStart);
				Text.text = RuntimeServices.op_Addition(3 - time, string.Empty);
				if (time == 3) Text.text = "Go!";
				if (time == 4)
				{
					Text.text = string.Empty;
					Go = true;
					// Engine pitch restarts at 0 until the first frame with wheel contact raises
					// it.
					Music.car_SoundPitch = 0;
					myMusic.SendMessage("adjustCarFX");
				}
			}
			if (Go)
			{
				// The brake button overrides this by clearing Auto while it is held.
				if (Auto) Value = 1;
				if (!gameFinished)
				{
					// A negative dot product means the car faces more than 90 degrees away from
					// the current checkpoint's forward direction.
					if (!(Vector3.Dot(checkPointArray[currentCheckpoint].transform.forward, (myCar.transform.forward)) >= 0))
					{
						wrongWay = true;
						Alert.text = "Wrong Way";
					}
					else
					{
						wrongWay = false;
						Alert.text = string.Empty;
					}
				}
				// time stops changing at 4 once Go is set, so this counts from the release. For
				// example, with countdownStart = 10 and Time.time = 75.57, timeCount = 61.57, shown
				// as 01:01:57.
				timeCount = Time.time - time - countdownStart;
				min = (int)(timeCount/60.0f);
				sec = (int)(timeCount%60.0f);
				fraction = (int)((timeCount*100)%100.0f);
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
				// Sideways tilt becomes x*20*deltaTime/2, then times AccelerateVal (40) for the
				// steer angle. For example, x = 0.5 at deltaTime 0.02 gives 0.1, a 4-degree steer.
				tilt.x = (Input.acceleration.x * 20 * Time.deltaTime)/2;
				// Drag grows with speed, e.g. 50 units per second gives 0.2.
				rigidbody.drag = (rigidbody.velocity.magnitude/250);
				// Front wheels' mean rpm times the current ratio, e.g. 500 rpm at ratio 4 gives
				// 2000.
				EngineRPM = (((FrontLeftWheel.rpm + FrontRightWheel.rpm)/2)*GearRatio[CurrentGear]);
				ShiftGears();
				if (hasWheelContact)
				{
					// Pitch is rpm as a fraction of MaxEngineRPM plus 0.25, capped at 4 below. It
					// changes only while a wheel touches something.
					Music.car_SoundPitch = Mathf.Abs((EngineRPM/MaxEngineRPM)) + 0.25f;
					myMusic.SendMessage("adjustPitch");
				}
				if (!(Music.car_SoundPitch <= 4.0f)) Music.car_SoundPitch = 4.0f;
				FrontLeftWheel.motorTorque = (((EngineTorque/GearRatio[CurrentGear])*0.95f));
				FrontRightWheel.motorTorque = (((EngineTorque/GearRatio[CurrentGear])*0.95f));
				FrontLeftWheel.steerAngle = (AccelerateVal*tilt.x);
				FrontRightWheel.steerAngle = (AccelerateVal*tilt.x);
				// Torque scales by Value, so a released accelerator gives zero and braking gives
				// negative torque.
				FrontLeftWheel.motorTorque = (EngineTorque/GearRatio[CurrentGear]*Value);
				FrontRightWheel.motorTorque = (EngineTorque/GearRatio[CurrentGear]*Value);
				SpeedMeter.speed = rigidbody.velocity.magnitude;
				if (PlayerPrefs.GetInt("SelectedTrack") == 0)
				{
					// On track 0, carPosition 76 and 123 use a speed limit of 40 and 30: drag is
					// 1.4 above the limit and 0.4 at or below it.
					if (carPosition == 76)
					{
						if (!(rigidbody.velocity.magnitude <= 40)) rigidbody.drag = 1.4f; else rigidbody.drag = 0.4f;
					}
					else if (carPosition == 123)
					{
						if (!(rigidbody.velocity.magnitude <= 30)) rigidbody.drag = 1.4f; else rigidbody.drag = 0.4f;
					}
					else rigidbody.drag = rigidbody.velocity.magnitude/250;
				}
				if (!displayCarPosition) CarPositionText.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Changes gear only when EngineRPM leaves the band between MinEngineRPM and MaxEngineRPM,
	/// testing front-left wheel rpm times each ratio. At or above the max it takes the first index
	/// from 0 whose product is under the max. At or below the min it takes the first index from the
	/// top whose product is over the min. If none qualifies, the gear stays. Example: ratios
	/// {4,3,2}, wheel rpm 800, max 3000 gives 3200 then 2400, so gear 1.
	/// </summary>
	public virtual void ShiftGears()
	{
		int newGear;
		if (!(EngineRPM < MaxEngineRPM))
		{
			newGear = CurrentGear;
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (!(FrontLeftWheel.rpm*GearRatio[i] >= MaxEngineRPM))
				{
					newGear = i;
					break;
				}
			}
			CurrentGear = newGear;
		}
		if (!(EngineRPM > MinEngineRPM))
		{
			newGear = CurrentGear;
			for (int i = GearRatio.Length - 1; i >= 0; i-- )
			{
				if (!(FrontLeftWheel.rpm*GearRatio[i] <= MinEngineRPM))
				{
					newGear = i;
					break;
				}
			}
			CurrentGear = newGear;
		}
	}

	public virtual void OnGUI() {
		// Rects are written in 2048x1536 units, and this scale matrix maps them to the screen. The
		// old matrix is restored at the end.
		scale.x = (Screen.width/originalWidth);
		scale.y = (Screen.height/originalHeight);
		scale.z = 1;
		Matrix4x4 oldMatrix = GUI.matrix;
		GUI.skin = skin;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		// Nothing is drawn during the countdown or while the pause menu is open.
		if (Go && !PauseController.showPauseMenu)
		{
			AudioListener.pause = false;
			if (!gameFinished)
			{
				GUI.Box(new Rect(scale.x + 1, scale.y, 2040, originalHeight), string.Empty);
				if (PlayerPrefs.GetInt("tranmission") == 0)
				{
					// A RepeatButton returns true on each frame it is held, so Value drops to 0 as
					// soon as it is released.
					if (GUI.RepeatButton(new Rect(scale.x + 1800, scale.y + 1165, 190, 346), string.Empty))
					{
						if (!gameFinished && !gamePause) Value = 1.0f;
					}
					else Value = 0;
				}
				GUI.skin = pauseSkin;
				if (GUI.RepeatButton(new Rect(scale.x + 50, scale.y + 990, 134, 134), string.Empty) && !gamePause)
				{
					myMusic.SendMessage("adjustVolume");
					Music.car_SoundPitch = 0;
					PauseController.showPauseMenu = true;
				}
				GUI.skin = brakeSkin;
				// Holding brake lights the brake material, cancels Auto and reverses throttle.
				// Above speed 15 with wheel contact it also sets skidAt to 0 and drag to 4.
				// Releasing restores the lights, skidAt 10 and, for automatic transmission, Auto.
				if (GUI.RepeatButton(new Rect(scale.x + 50, scale.y + 1230, 190, 278), string.Empty))
				{
					if (!gameFinished && !gamePause)
					{
						brakeLights.SetFloat("_Intensity", Mathf.Abs(1.0f));
						Auto = false;
						Value = -1f;
						if (hasWheelContact && Go)
						{
							if (!(rigidbody.velocity.magnitude <= 15))
							{
								SkiddingScript.skidAt = 0;
								rigidbody.drag = 4;
							}
						}
					}
				}
				else
				{
					brakeLights.SetFloat("_Intensity", Mathf.Abs(0));
					SkiddingScript.skidAt = 10.0f;
					if (PlayerPrefs.GetInt("tranmission") == 1) Auto = true;
				}
				GUI.skin = resetSkin;
				// Clears the x and z components of the rotation quaternion in two steps, then
				// lifts the car 0.1 units.
				if (GUI.Button(new Rect(scale.x + 1850 , scale.y + 990, 147, 147), string.Empty))
				{
					Quaternion rotationZ = transform.rotation;
					rotationZ.z = 0;
					transform.rotation = rotationZ;
					Quaternion rotationX = transform.rotation;
					rotationX.x = 0;
					transform.rotation = rotationX;
					transform.Translate(0, 0.1f, 0);
				}
				GUI.Label(new Rect(200, 80, 500, 200), LapCount.text);
				GUI.Label(new Rect(220, 80, 500, 200), RuntimeServices.op_Addition("/", PlayerPrefs.GetInt("NumberofLap")));
				GUI.Label(new Rect(1850, 80, 500, 200), timeCounter.text);
				GUI.Label(new Rect(200, 190, 500, 200), CarPositionText.text);
				GUIStyle style = new GUIStyle();
				style.font = textFont2;
				style.normal.textColor = Color.white;
				GUI.Label(new Rect(1850f, 250, 100, 200), speedKm.text, style);
			}
			else
			{
				// The finish screen runs every frame: it stops all four AI cars and offers replay,
				// which reloads this scene, or main menu, which goes through the "Loading" scene.
				myMusic.SendMessage("adjustVolume");
				AICar.stopCar();
				AICar2.stopCar();
				AICar3.stopCar();
				AICar4.stopCar();
				Speedo.game = true;
				GUI.skin = resetSkin;
				GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty);
				GUI.skin = finishSkin;
				if (GUI.Button(new Rect(scale.x + 320, scale.y + 1100, 512, 147), "REPLAY"))
				{
					CarCamera.gameRunning = false;
					Go = false;
					Application.LoadLevel(Application.loadedLevel);
				}
				if (GUI.Button(new Rect(scale.x + 320, scale.y + 1290, 512, 147), "MAIN MENU"))
				{
					CarCamera.gameRunning = false;
					Go = false;
					myMusic.SendMessage("menuSound");
					Loading.levelName = "MainMenu";
					Application.LoadLevel("Loading");
				}
				GUI.skin = brakeSkin;
				// positionArray is sorted ascending, so rows run from fastest to slowest, and
				// newHash turns each time back into a name. StopCar fills both before it sets
				// gameFinished.
				GUI.Label(new Rect(300f, 395f, 500f, 200f), newHash[positionArray[0]].ToString());
				GUI.Label(new Rect(300f, 530f, 500f, 200f), newHash[positionArray[1]].ToString());
				GUI.Label(new Rect(300f, 660f, 500f, 200f), newHash[positionArray[2]].ToString());
				GUI.Label(new Rect(300f, 795f, 500f, 200f), newHash[positionArray[3]].ToString());
				GUI.Label(new Rect(300f, 925f, 500f, 200f), newHash[positionArray[4]].ToString());
				// Times are formatted like the race clock, e.g. 83.25 gives 01:23:25.
				float raceTime = RuntimeServices.UnboxSingle(positionArray[0]);
				int minutes = (int)(raceTime/60.0f);
				int seconds = (int)(raceTime%60.0f);
				int hundredths = (int)((raceTime*100.0f)%100.0f);
				GUI.Label(new Rect(900f, 395f, 500f, 200f), string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths));
				raceTime = RuntimeServices.UnboxSingle(positionArray[1]);
				minutes = (int)(raceTime/60.0f);
				seconds = (int)(raceTime%60.0f);
				hundredths = (int)((raceTime*100.0f)%100.0f);
				GUI.Label(new Rect(900f, 530f, 500f, 200f), string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths));
				raceTime = RuntimeServices.UnboxSingle(positionArray[2]);
				minutes = (int)(raceTime/60.0f);
				seconds = (int)(raceTime%60.0f);
				hundredths = (int)((raceTime*100.0f)%100.0f);
				GUI.Label(new Rect(900f, 660f, 500f, 200f), string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths));
				raceTime = RuntimeServices.UnboxSingle(positionArray[3]);
				minutes = (int)(raceTime/60.0f);
				seconds = (int)(raceTime%60.0f);
				hundredths = (int)((raceTime*100.0f)%100.0f);
				GUI.Label(new Rect(900f, 795f, 500f, 200f), string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths));
				raceTime = RuntimeServices.UnboxSingle(positionArray[4]);
				minutes = (int)(raceTime/60.0f);
				seconds = (int)(raceTime%60.0f);
				hundredths = (int)((raceTime*100.0f)%100.0f);
				GUI.Label(new Rect(900f, 925f, 500f, 200f), string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths));
				LapCount.text = string.Empty;
				Alert.text = string.Empty;
				CarPositionText.text = string.Empty;
				GUI.skin = trophySkin;
				// showTrophy is set only when the player's time sorted first.
				if (showTrophy) GUI.Box(new Rect(scale.x + 1250, scale.y + 500, 708, 920), string.Empty);
			}
		}
		GUI.matrix = oldMatrix;
	}

	public virtual IEnumerator resetCar() {
		// After 5 seconds, if the rotation quaternion's z component lies outside -0.1 to 0.1, x
		// and z angles return to their starting values and the heading is kept.
		yield return new WaitForSeconds(5);
		if (myCar.rigidbody.rotation.z > 0.1f || !(myCar.rigidbody.rotation.z >= -0.1f)) transform.rotation = Quaternion.Euler(new Vector3(_originalRotX, transform.eulerAngles.y, _originalRotZ));
	}

	public virtual IEnumerator StopCar() {
		// Stops the position display, builds the finishing table, brakes the car, and after 2
		// seconds sets gameFinished and pays coins.
		displayCarPosition = false;
		carPositionIndicator = 0;
		finishedTime = timeCount;
		poistionDisplay = false;
		// A nonzero RaceFinishTime means that AI has finished and its time is used. Otherwise it
		// gets timeCount + (checkNumber - position) plus a small offset, e.g. timeCount 90,
		// checkNumber 124.2 and position 100 give 114.21.
		if (AI_Script.RaceFinishTime != 0)
		{
			// A time equal to the player's is bumped by a different amount per AI, to keep the
			// keys added below apart.
			if (RuntimeServices.EqualityOperator(AI_Script.RaceFinishTime, finishedTime) || AI_Script.RaceFinishTime == AI_Script1.RaceFinishTime) AI_Script.RaceFinishTime += 0.05f;
			positionArray[0] = AI_Script.RaceFinishTime;
		}
		else positionArray[0] = (timeCount + (checkNumber - AI_Script.position) + 0.01f);
		if (AI_Script1.RaceFinishTime != 0)
		{
			if (RuntimeServices.EqualityOperator(AI_Script1.RaceFinishTime, finishedTime)) AI_Script1.RaceFinishTime += 0.06f;
			positionArray[1] = AI_Script1.RaceFinishTime;
		}
		else positionArray[1] = (timeCount + (checkNumber - AI_Script1.position) + 0.02f);
		if (AI_Script2.RaceFinishTime != 0)
		{
			if (RuntimeServices.EqualityOperator(AI_Script2.RaceFinishTime, finishedTime)) AI_Script2.RaceFinishTime += 0.07f;
			positionArray[2] = AI_Script2.RaceFinishTime;
		}
		else positionArray[2] = (timeCount + (checkNumber - AI_Script2.position) + 0.03f);
		if (AI_Script3.RaceFinishTime != 0)
		{
			if (RuntimeServices.EqualityOperator(AI_Script3.RaceFinishTime, finishedTime)) AI_Script3.RaceFinishTime += 0.08f;
			positionArray[3] = AI_Script3.RaceFinishTime;
		}
		else positionArray[3] = (timeCount + (checkNumber - AI_Script3.position) + 0.04f);
		positionArray[4] = finishedTime;
		newHash.Add(positionArray[4], "Player");
		newHash.Add(positionArray[0], "Nadir");
		newHash.Add(positionArray[1], "Teo");
		newHash.Add(positionArray[2], "Rafe");
		newHash.Add(positionArray[3], "Corwin");
		// Sorts ascending, so slot 0 becomes the fastest time.
		positionArray.sort();
		int brakeFactor = 10000;
		// A force opposite to velocity slows the car during the 2-second wait.
		rigidbody.AddForce(-brakeFactor*rigidbody.velocity);
		yield return new WaitForSeconds(2);
		gameFinished = true;
		rigidbody.velocity = Vector3.zero;
		// A win adds one to "Race Wins", adds 1000 coins and shows the trophy. Any other place
		// adds 200.
		if (RuntimeServices.EqualityOperator(finishedTime, positionArray[0]))
		{
			int raceWin = PlayerPrefs.GetInt("Race Wins");
			raceWin++;
			PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") + 1000);
			showTrophy = true;
			PlayerPrefs.SetInt("Race Wins", raceWin);
		}
		else PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") + 200);
	}

	public virtual void OnTriggerEnter(Collider col) {
		if (checkPoints.collide) Alert.text = string.Empty;
		// Touching the object named "TerrainAndTrees" starts PutOnTrack.
		if (col.gameObject.name == "TerrainAndTrees") StartCoroutine(PutOnTrack());
	}

	/// <summary>
	/// Ranks the player by where carPositionIndicator falls among the four sorted AI values. Above
	/// all of them is 1/5 and below all is 5/5, and each gap between neighbours gives 2/5 to 4/5. A
	/// value equal to an AI value matches no range and leaves the text as it was. For example, AI
	/// {3,7,9,12} with player 8 gives 3/5.
	/// </summary>
	public virtual void DisplayCarPosition() {
		if (poistionDisplay)
		{
			CarPosition[0] = AI_Script.carPosition;
			CarPosition[1] = AI_Script1.carPosition;
			CarPosition[2] = AI_Script2.carPosition;
			CarPosition[3] = AI_Script3.carPosition;
			CarPosition.sort();
			int lowest = RuntimeServices.UnboxInt32(CarPosition[0]);
			int secondLowest = RuntimeServices.UnboxInt32(CarPosition[1]);
			int secondHighest = RuntimeServices.UnboxInt32(CarPosition[2]);
			int highest = RuntimeServices.UnboxInt32(CarPosition[3]);
			if (carPositionIndicator > highest) CarPositionText.text = "1/5";
			if (carPositionIndicator < lowest)
			{
				if (!gameFinished) CarPositionText.text = "5/5"; else CarPositionText.text = string.Empty;
			}
			if (carPositionIndicator < highest && carPositionIndicator > secondHighest) CarPositionText.text = "2/5";
			if (carPositionIndicator < secondHighest && carPositionIndicator > secondLowest) CarPositionText.text = "3/5";
			if (carPositionIndicator < secondLowest && carPositionIndicator > lowest) CarPositionText.text = "4/5";
		}
		else CarPositionText.text = string.Empty;
	}

	/// <summary>
	/// Shows the lap number and recomputes min, sec and fraction from timeCount.
	/// </summary>
	public virtual void UpDateLap(int lap)
	{
		LapCount.text = lap.ToString();
		min = (int)(timeCount/60.0f);
		sec = (int)(timeCount%60.0f);
		fraction = (int)((timeCount*100)%100.0f);
	}

	public virtual void DisplayFinishPosition()
	{
	}

	/// <summary>
	/// Sets hasWheelContact when any contact involves one of the four wheel transforms, and
	/// OnCollisionExit clears it. Update uses the flag to gate engine pitch, and OnGUI uses it to
	/// gate skidding.
	/// </summary>
	public virtual void OnCollisionStay(Collision collision)
	{
		ContactPoint[] contacts = collision.contacts;
		for (int i = 0; i < contacts.Length; i++)
		{
			ContactPoint contactPoint = contacts[i];
			if (contactPoint.thisCollider.transform == frontLeftWheel) hasWheelContact = true;
			if (contactPoint.thisCollider.transform == frontRightWheel) hasWheelContact = true;
			if (contactPoint.thisCollider.transform == backLeftWheel) hasWheelContact = true;
			if (contactPoint.thisCollider.transform == backRightWheel) hasWheelContact = true;
		}
	}

	public virtual void OnCollisionExit(Collision collisionInfo) {
		hasWheelContact = false;
	}

	/// <summary>
	/// Stops the car, waits 2 seconds, then moves it to checkPoints.playerTransform's position.
	/// </summary>
	public virtual IEnumerator PutOnTrack() {
		transform.rigidbody.velocity = Vector3.zero;
		yield return new WaitForSeconds(2);
		transform.position = new Vector3(_originalPosX, _originalPosY, _originalPosZ);
		transform.position = new Vector3(checkPoints.playerTransform.position.x, checkPoints.playerTransform.position.y, checkPoints.playerTransform.position.z);
	}

	/// <summary>
	/// Starts the small activity indicator, yields once, then loads scene 0.
	/// </summary>
	public virtual IEnumerator LoadLevelZero() {
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
		Application.LoadLevel(0);
	}

	public virtual void FixedUpdate()
	{
		// Speed magnitude times 2.237, truncated, e.g. 20 gives 44.
		speedK = (int)((rigidbody.velocity.magnitude*2.237f));
		speedKm.text = speedK.ToString();
	}

	public virtual void setCenterOfMass()
	{
		// The centre of mass depends on the car, and for cars 2 and 5 also on "SelectedTrack", the selected track.
		int carNumber = PlayerPrefs.GetInt("CarNumber");
		// A CarNumber outside 0 to 5 leaves the rigidbody's centre of mass unchanged.
		if (carNumber == 0) rigidbody.centerOfMass = new Vector3(0f, 0.1f, 1f); else if (carNumber == 1) rigidbody.centerOfMass = new Vector3(0.7f, 0.1f, 1f); else if (carNumber == 2)
		{
			if (PlayerPrefs.GetInt("SelectedTrack") == 0) rigidbody.centerOfMass = new Vector3(0.7f, 0.05f, 1f);
			else rigidbody.centerOfMass = new Vector3(0.7f, 0.05f, 0.5f);
		}
		else if (carNumber == 3) rigidbody.centerOfMass = new Vector3(1f, 0f, 1f); else if (carNumber == 4) rigidbody.centerOfMass = new Vector3(0f, 0.1f, 0.06f); else if (carNumber == 5)
		{
			if (PlayerPrefs.GetInt("SelectedTrack") == 0) rigidbody.centerOfMass = new Vector3(0.9f, 0.05f, 1f); else rigidbody.centerOfMass = new Vector3(1.0f, 0.05f, 1f);
		}
	}

	public virtual void Main()
	{
	}
}
