// The start: a short console program that does the engine's part. It registers the scenes that the
// scripts load, each with the objects that the scripts find or are given (what the engine's scene
// files held), fills the asset fields that a script leaves empty with blank placeholders, creates
// the sound object and the two ad objects once, loads "MainMenu" and plays frames from typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	// A steer value of 0.1 (15 x 0.1 = 1.5 degrees on a 2.5 m wheelbase) keeps the car on the ring.
	public const float RingRadius = 95.47f;

	// Where a line is printed each time a scene loads (standard output for a player).
	public static System.IO.TextWriter output;

	public static int Main()
	{
		output = Console.Out;
		Boot();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			Console.Write(Command(line));
		}
		return 0;
	}

	public static void Boot()
	{
		Engine.Reset();
		Engine.SceneLoaded += name => output?.WriteLine("Scene loaded: " + name);
		PlayerPrefs.Reload();
		Engine.Register("MainMenu", () => new GameObject("Menu").AddComponent<MenuScript>());
		Engine.Register("Loading", () => new GameObject("Loading").AddComponent<Loading>());
		Engine.Register("Car Garage", Garage);
		Engine.Register("Tracks", () => new GameObject("Tracks").AddComponent<TrackSelectMenu>());
		Engine.Register("Settings", () => new GameObject("Settings").AddComponent<SettingsButton>());
		Engine.Register("Credits", () => { });
		Engine.Register("CarScene", () => Race(124));
		Engine.Register("desrt", () => Race(225));
		Engine.Register("Map3", () => Race(310));
		Engine.SceneLoaded += name => FillEmptyAssets();
		GameObject sound = new GameObject("Sound");
		sound.AddComponent<Music>();
		sound.AddComponent<FXSound>();
		UnityEngine.Object.DontDestroyOnLoad(sound);
		UnityEngine.Object.DontDestroyOnLoad(new GameObject("Startaps").AddComponent<Ads>());
		UnityEngine.Object.DontDestroyOnLoad(new GameObject("airpush").AddComponent<Ads>());
		FillEmptyAssets();
		// The first frame starts the sound object; the main menu loads at its end and draws in the next.
		Application.LoadLevel("MainMenu");
		Engine.Frame();
		Engine.Frame();
	}

	public static string Command(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		try
		{
			switch (w.FirstOrDefault())
			{
				case "look": return Look();
				case "click": Engine.Frame(new Vector2(F(1), F(2)), true); return string.Empty;
				case "hold":
					for (int i = 0, n = (int)F(3); i < n; i++) Engine.Frame(new Vector2(F(1), F(2)), i == n - 1);
					return string.Empty;
				case "wait":
					for (int i = 0; i < (int)F(1); i++) Engine.Frame();
					return string.Empty;
				case "steer": Input.SetAxis("Horizontal", Math.Clamp(F(1), -1, 1)); return string.Empty;
				case null: return string.Empty;
				default: return "Commands: look, click X Y, hold X Y N, wait N, steer V, quit\n";
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			return "Usage: look, click X Y, hold X Y N, wait N, steer V, quit\n";
		}
	}

	// The screen of the last frame: what was drawn, the texts shown and the sounds that play.
	public static string Look()
	{
		StringBuilder s = new StringBuilder("Scene: " + Engine.LoadedScene + "\n");
		foreach (GUIRecord r in GUI.drawn) s.Append("  " + r + "\n");
		foreach (GUIText t in Engine.All<GUIText>().Where(t => t.text != string.Empty)) s.Append("  GUIText " + t.name + ": " + t.text + "\n");
		foreach (TextMesh t in Engine.All<TextMesh>().Where(t => t.text != string.Empty)) s.Append("  TextMesh " + t.name + ": " + t.text + "\n");
		foreach (AudioSource a in Engine.All<AudioSource>().Where(a => a.isPlaying))
			s.Append(string.Format(CultureInfo.InvariantCulture, "  Playing {0} volume {1:0.###} pitch {2:0.##}{3}\n", a.clip.name, a.volume, a.pitch, AudioListener.pause ? " (paused)" : string.Empty));
		return s.ToString();
	}

	// What the scene files held: each asset field that a script leaves empty gets a blank placeholder named after it.
	private static void FillEmptyAssets()
	{
		foreach (MonoBehaviour b in Engine.All<MonoBehaviour>())
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(b) == null))
			{
				if (f.FieldType.IsAssignableFrom(typeof(Texture2D))) f.SetValue(b, new Texture2D(200, 100) { name = f.Name });
				else if (new[] { typeof(GUISkin), typeof(Font), typeof(AudioClip), typeof(Material) }.Contains(f.FieldType))
				{
					UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
					asset.name = f.Name;
					f.SetValue(b, asset);
				}
			}
	}

	private static void Garage()
	{
		CarSelectMenu menu = new GameObject("Garage").AddComponent<CarSelectMenu>();
		menu.GOList = new[] { "Peugeot 207", "Hummer H2", "Nissan Pathfinder", "Ferrari California", "Mercedes Benz Mclaren", "Lamborghini Aventador" }
			.Select(n => new GameObject(n)).ToArray();
	}

	private static Vector3 OnRing(float degrees, float outward = 0)
	{
		float a = degrees * Mathf.Deg2Rad, r = RingRadius + outward;
		return new Vector3(-r * (float)Math.Cos(a), 0, r * (float)Math.Sin(a));
	}

	private static T Make<T>(string name, Vector3 position, float heading) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.rotation = Quaternion.Euler(0, heading, 0);
		return go.AddComponent<T>();
	}

	// A race scene: a closed ring of checkpoints (checkpoint 0 the start and finish line) driven
	// clockwise, the player's car on the grid just behind it, the four computer cars behind that,
	// the camera, the minimap camera and the "TerrainAndTrees" trigger beside the track.
	private static void Race(int checkpointCount)
	{
		Transform[] ring = new Transform[checkpointCount];
		for (int i = 0; i < checkpointCount; i++)
		{
			float heading = 360f * i / checkpointCount;
			BoxCollider box = Make<BoxCollider>("CheckPoint" + i, OnRing(heading), heading);
			box.isTrigger = true;
			box.size = new Vector3(30, 10, 1);
			box.gameObject.AddComponent<checkPoints>();
			ring[i] = box.transform;
		}
		float Behind(float metres) => -metres / RingRadius * Mathf.Rad2Deg;
		MyCar car = Make<MyCar>("Player", OnRing(Behind(8)), Behind(8));
		GameObject body = car.gameObject;
		body.AddComponent<Rigidbody>().mass = 250;
		BoxCollider hull = body.AddComponent<BoxCollider>();
		hull.center = new Vector3(0, 0.8f, 0);
		hull.size = new Vector3(1.8f, 1.2f, 4);
		AudioSource engine = body.AddComponent<AudioSource>();
		engine.clip = new AudioClip { name = "engine" };
		engine.loop = true;
		WheelCollider Wheel(string name, float x, float z)
		{
			GameObject w = new GameObject(name);
			w.transform.parent = body.transform;
			w.transform.localPosition = new Vector3(x, 0.2f, z);
			w.AddComponent<SkiddingScript>();
			WheelCollider c = w.AddComponent<WheelCollider>();
			c.radius = 0.2f;
			return c;
		}
		car.FrontLeftWheel = Wheel("FrontLeftWheel", -0.8f, 1.25f);
		car.FrontRightWheel = Wheel("FrontRightWheel", 0.8f, 1.25f);
		car.RareLeftWheel = Wheel("RareLeftWheel", -0.8f, -1.25f);
		car.RareRightWheel = Wheel("RareRightWheel", 0.8f, -1.25f);
		car.frontLeftWheel = car.FrontLeftWheel.transform;
		car.frontRightWheel = car.FrontRightWheel.transform;
		car.backLeftWheel = car.RareLeftWheel.transform;
		car.backRightWheel = car.RareRightWheel.transform;
		car.myCar = body;
		car.GearRatio = new[] { 3.5f, 2.5f, 1.8f };
		car.gearratio = new[] { 25, 50, 75, 100, 130, 1000 };
		car.checkPointArray = ring;
		car.Text = new GameObject("Countdown").AddComponent<TextMesh>();
		car.timeCounter = new GameObject("TimeCounter").AddComponent<GUIText>();
		car.LapCount = new GameObject("LapCount").AddComponent<GUIText>();
		car.Alert = new GameObject("Alert").AddComponent<GUIText>();
		car.speedKm = new GameObject("SpeedKm").AddComponent<GUIText>();
		car.CarPositionText = new GameObject("CarPosition").AddComponent<GUIText>();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<CarCamera>().target = body.transform;
		camera.AddComponent<Speedo>();
		camera.AddComponent<PauseController>();
		new GameObject("MiniMap Camera").AddComponent<MiniCameraScript>();
		Make<AI_Script>("Falcon", OnRing(Behind(14)), Behind(14)).waypoints = ring;
		Make<AI_Script1>("Viper", OnRing(Behind(20)), Behind(20)).waypoints = ring;
		Make<AI_Script2>("Cobra", OnRing(Behind(26)), Behind(26)).waypoints = ring;
		Make<AI_Script3>("Hawk", OnRing(Behind(32)), Behind(32)).waypoints = ring;
		// Beside the track: straight on from the grid instead of following the ring.
		SphereCollider trees = Make<SphereCollider>("TerrainAndTrees", body.transform.position + body.transform.forward * 75, 0);
		trees.isTrigger = true;
		trees.radius = 10;
	}
}
