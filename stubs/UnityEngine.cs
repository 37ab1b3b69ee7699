// Stand-in for the Unity engine (UnityEngine), which cannot be had here. It is not Unity: it holds
// only the types and members that the game's scripts in src/ and the start in example/ call, and
// does plainly what the engine does for them: scenes in build order, the frame loop, coroutines,
// SendMessage, IMGUI recorded with touch input, PlayerPrefs kept in a file, time, input and audio
// state. The physics that the race needs is in Physics.cs beside this file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object FindObjectOfType(Type type) => Engine.FindComponent(type);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, destroyed;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

		/// <summary>
		/// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
		/// scripts, which this never does.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public void SendMessage(string methodName) => SendMessage(methodName, null);

		public void SendMessage(string methodName, object value)
		{
			if (!Engine.Send(this, methodName, value, true))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Matches the whole name only, while Unity's GameObject.Find also takes a path such as
		/// "Parent/Child".
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

		private Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (Engine.Step(coroutine)) Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public class Transform : Component
	{
		private Transform parentTransform;
		/// <summary>
		/// Transforms here have no scale: position and rotation combine only offsets and rotations,
		/// where Unity also applies each parent's scale.
		/// </summary>
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set { Vector3 p = position; Quaternion r = rotation; parentTransform = value; position = p; rotation = r; }
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set
			{
				Quaternion q = value.normalized;
				localRotation = parentTransform == null ? q : Quaternion.Inverse(parentTransform.rotation) * q;
			}
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		// The rotation as Unity's angles in degrees, 0 to 360, for Quaternion.Euler (z, then x, then y).
		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = rotation;
				float Deg(double rad) => ((float)(rad * Mathf.Rad2Deg) % 360 + 360) % 360;
				return new Vector3(Deg(Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1f, 1f))),
					Deg(Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y))),
					Deg(Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z))));
			}
		}

		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		internal Quaternion normalized
		{
			get
			{
				float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
				return n < 1e-6f ? identity : new Quaternion(x / n, y / n, z / n, w / n);
			}
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(half), n = axis.magnitude;
			return new Quaternion(axis.x / n * s, axis.y / n * s, axis.z / n * s, (float)Math.Cos(half));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Matrix4x4
	{
		internal Vector3 translation, scale;

		public static Matrix4x4 identity => new Matrix4x4 { scale = Vector3.one };

		// GUI matrices here only move and scale; the rotation is not kept.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { translation = pos, scale = s };
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0:0.#},{1:0.#} {2:0.#}x{3:0.#}", x, y, width, height);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;

		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Round(float f) => (float)Math.Round(f);
		public static float Clamp01(float f) => Math.Clamp(f, 0f, 1f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Tan(float f) => (float)Math.Tan(f);
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class Material : Object
	{
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
		public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out float v) ? v : 0;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();

		public static GUIStyle none => new GUIStyle();

		/// <summary>
		/// Any style name gives a blank style here, while Unity looks the name up in the current
		/// GUI.skin.
		/// </summary>
		public static implicit operator GUIStyle(string name) => new GUIStyle();
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
	}

	// One IMGUI call of the last frame: its kind, text or texture name (else the skin that draws it)
	// and rectangle on screen.
	public sealed class GUIRecord
	{
		public string kind, text, texture, skin;
		public Rect rect;

		public override string ToString() => kind + (text != null ? " \"" + text + "\"" : string.Empty)
			+ (texture != null ? " [" + texture + "]" : text == null ? " (" + skin + ")" : string.Empty) + " at " + rect;
	}

	public static class GUI
	{
		private static GUISkin currentSkin = new GUISkin { name = "default" };
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static readonly List<GUIRecord> drawn = new List<GUIRecord>();
		internal static Vector2? touch;
		internal static bool released, taken;

		public static GUISkin skin
		{
			get => currentSkin;
			set => currentSkin = value ?? new GUISkin { name = "default" };
		}

		private static Rect Record(string kind, Rect rect, string text, Texture image)
		{
			Rect screen = new Rect(rect.x * matrix.scale.x + matrix.translation.x, rect.y * matrix.scale.y + matrix.translation.y,
				rect.width * matrix.scale.x, rect.height * matrix.scale.y);
			drawn.Add(new GUIRecord { kind = kind, rect = screen, text = string.IsNullOrWhiteSpace(text) ? null : text, texture = image?.name, skin = skin.name });
			return screen;
		}

		// The first control under the touch takes it.
		private static bool Take(Rect screen) => touch != null && !taken && screen.Contains(touch.Value) && (taken = true);

		private static bool Touched(string kind, Rect rect, string text, Texture image) =>
			Take(Record(kind, rect, text, image)) && (kind == "RepeatButton" || released);

		public static void Box(Rect position, string text) => Record("Box", position, text, null);
		public static void Box(Rect position, Texture image) => Record("Box", position, null, image);
		/// <summary>
		/// The style argument is ignored in this and the later overloads, while Unity draws the
		/// control with it.
		/// </summary>
		public static void Box(Rect position, Texture image, GUIStyle style) => Record("Box", position, null, image);
		public static void Label(Rect position, string text) => Record("Label", position, text, null);
		public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, text, null);
		public static void DrawTexture(Rect position, Texture image) => Record("Texture", position, null, image);
		public static bool Button(Rect position, string text) => Touched("Button", position, text, null);
		public static bool Button(Rect position, Texture image) => Touched("Button", position, null, image);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Touched("Button", position, null, image);
		public static bool RepeatButton(Rect position, string text) => Touched("RepeatButton", position, text, null);
		public static bool RepeatButton(Rect position, Texture image) => Touched("RepeatButton", position, null, image);
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) => Touched("RepeatButton", position, null, image);

		// A touch inside the slider sets the value under it, leftValue at the left edge to rightValue
		// at the right.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Rect screen = Record("Slider", position, value.ToString(CultureInfo.InvariantCulture), null);
			return Take(screen) ? leftValue + (touch.Value.x - screen.x) / screen.width * (rightValue - leftValue) : value;
		}

		// Touched and released inside, the toggle flips.
		public static bool Toggle(Rect position, bool value, string text) => Touched("Toggle", position, text, null) != value;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 here, while Unity reports the actual size of the window or screen.
		/// </summary>
		public static int width => 1024;
		public static int height => 768;
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Input
	{
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration;

		/// <summary>
		/// An axis that was never set reads 0, and a set value comes back at once; Unity throws for
		/// an axis that is not set up and smooths keyboard axes over time.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

		// Set by the start's commands, as a keyboard or stick would.
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		internal static void Reset() => axes.Clear();
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer here, so a check for Android never passes.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static int loadedLevel => Engine.loaded;

		public static void LoadLevel(string name)
		{
			int index = Engine.scenes.FindIndex(s => s.name == name);
			if (index < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else Engine.pending = index;
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.scenes.Count) Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else Engine.pending = index;
		}

		public static float GetStreamProgressForLevel(string levelName) => Engine.scenes.Any(s => s.name == levelName) ? 1 : 0;

		/// <summary>
		/// Only sets the flag that Program's input loop checks, while Unity's Quit ends the player
		/// itself.
		/// </summary>
		public static void Quit() => Engine.quit = true;
	}

	// Kept in the file PlayerPrefs.txt in the working directory: one "type<TAB>key<TAB>value" a line.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		private static Dictionary<string, object> values;

		private static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
						values[f[1]] = f[0] == "int" ? int.Parse(f[2], CultureInfo.InvariantCulture) : (object)float.Parse(f[2], CultureInfo.InvariantCulture);
				return values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);

		public static void DeleteAll()
		{
			values = new Dictionary<string, object>();
			Save();
		}

		// Reads the file again, as a new start of the game does.
		public static void Reload() => values = null;

		private static void Set(string key, object value)
		{
			Values[key] = value;
			// Every Set writes the whole file at once, while Unity keeps changes in memory until
			// PlayerPrefs.Save or the application quits.
			Save();
		}

		private static void Save() => File.WriteAllLines(path, values.Select(p =>
			(p.Value is int ? "int" : "float") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
	}

	public static class Debug
	{
		public static TextWriter log = Console.Error;

		public static void Log(object message) => log.WriteLine(message);
		public static void LogError(object message) => log.WriteLine("Error: " + message);
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	// A desktop player has no activity indicator: these do nothing.
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing here, while Unity unloads assets that nothing references and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class QualitySettings
	{
		public static float shadowDistance;
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip here lasts one second unless length is set; in Unity, length is read-only and
		/// comes from the clip's audio data.
		/// </summary>
		public float length = 1;
	}

	// Nothing is heard: a source keeps what it would play. A clip that does not loop ends after its length.
	public class AudioSource : Behaviour
	{
		private float volumeValue = 1, startedAt;
		private bool playing;
		public AudioClip clip;
		public float pitch = 1;
		public bool loop, playOnAwake = true;

		public float volume
		{
			get => volumeValue;
			set => volumeValue = Mathf.Clamp01(value);
		}

		/// <summary>
		/// A clip ends after length seconds of Time.time whatever the pitch, while in Unity a
		/// higher pitch ends it sooner.
		/// </summary>
		public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length);

		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Stop() => playing = false;
	}

	public static class AudioListener
	{
		/// <summary>
		/// Only a flag here, which AudioSource ignores, while in Unity setting it pauses every
		/// playing source.
		/// </summary>
		public static bool pause;
	}

	// The engine's part: the scenes in build order, the objects and the frame loop.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int loaded = -1, frameCount;
		internal static int? pending;
		internal static bool quit;

		public static event Action<string> SceneLoaded;
		public static bool QuitRequested => quit;
		public static string LoadedScene => loaded < 0 ? null : scenes[loaded].name;
		public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);

		// Adds a scene to the build, in order, with the code that creates its objects.
		public static void Register(string name, Action build) => scenes.Add((name, build));

		public static void Reset()
		{
			objects.Clear();
			scenes.Clear();
			coroutines.Clear();
			SceneLoaded = null;
			loaded = -1;
			pending = null;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			GUI.drawn.Clear();
			Input.Reset();
			AudioListener.pause = false;
			Physics.Reset();
		}

		public static IEnumerable<T> All<T>() where T : Component => Objects.SelectMany(o => o.components.OfType<T>());

		internal static Component FindComponent(Type type) =>
			Objects.SelectMany(o => o.components).FirstOrDefault(c => type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled));

		private static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
				methods[(type, name)] = m = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return m;
		}

		private static object Call(MonoBehaviour behaviour, MethodInfo method, object value)
		{
			try
			{
				return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		// Calls the method on every script of the object; a coroutine method is started as one.
		internal static bool Send(GameObject go, string name, object value, bool startCoroutines)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = Method(behaviour.GetType(), name);
				if (method == null || (value == null && method.GetParameters().Length == 1)) continue;
				received = true;
				if (Call(behaviour, method, value) is IEnumerator routine && startCoroutines) behaviour.StartCoroutine(routine);
			}
			return received;
		}

		private static void Each(string name, Func<MonoBehaviour, bool> which = null)
		{
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>().Where(b => b.enabled).ToList())
			{
				MethodInfo method = Method(behaviour.GetType(), name);
				if (method != null && behaviour.gameObject.activeInHierarchy && (which == null || which(behaviour))) Call(behaviour, method, null);
			}
		}

		// Runs a coroutine to its next yield; false once it has ended.
		internal static bool Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
			c.frame = frameCount;
			return true;
		}

		// One frame of 0.02 game seconds (times Time.timeScale). A touch at a screen point is held
		// through the frame; released says that it lifts at its end.
		public static void Frame(Vector2? touch = null, bool released = false)
		{
			frameCount++;
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Component c in Objects.SelectMany(o => o.components).Where(c => !c.awoken).ToList())
			{
				c.awoken = true;
				if (c is AudioSource source && source.playOnAwake && source.clip != null && !source.isPlaying) source.Play();
				// Awake runs at the start of the next frame here, while Unity calls it during
				// AddComponent, before that call returns.
				if (c is MonoBehaviour b && Method(b.GetType(), "Awake") is MethodInfo awake) Call(b, awake, null);
			}
			Each("Start", b => !b.started && (b.started = true));
			if (Time.deltaTime > 0)
			{
				// FixedUpdate and the physics step run exactly once per frame with the frame's
				// deltaTime, while Unity runs them as often as its fixed timestep fits into the
				// elapsed time.
				Each("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Each("Update");
			// Coroutines of objects that a scene load destroys are dropped with them, below.
			foreach (Coroutine c in coroutines.ToList())
				if (c.frame < frameCount && Time.time >= c.resumeAt - 1e-4f && c.owner.gameObject.activeInHierarchy && !Step(c)) coroutines.Remove(c);
			Each("LateUpdate");
			GUI.drawn.Clear();
			GUI.matrix = Matrix4x4.identity;
			GUI.touch = touch;
			GUI.released = released;
			GUI.taken = false;
			// OnGUI is called once per frame here, while Unity calls it several times a frame,
			// once for each GUI event such as layout and repaint.
			Each("OnGUI");
			GUI.touch = null;
			if (pending is int next)
			{
				pending = null;
				// Objects are dropped without OnDisable or OnDestroy, which Unity sends to the
				// scripts of destroyed objects.
				foreach (GameObject go in objects.Where(o => !o.keep).ToList())
				{
					go.destroyed = true;
					objects.Remove(go);
				}
				// Only coroutines of destroyed objects are dropped; one whose object is merely
				// inactive pauses and goes on once the object is active again, while Unity stops
				// it when the object is deactivated.
				coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
				loaded = next;
				scenes[next].build();
				SceneLoaded?.Invoke(scenes[next].name);
			}
		}
	}
}
