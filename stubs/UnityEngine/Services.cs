// Stand-in for the Unity engine's static services: Time, Application, Input, Screen, SystemInfo,
// RenderSettings, Resources, Physics, Debug, Gizmos, GUILayout, PlayerPrefs (saved to a file) and
// scene loading. Input, Resources and the settings here also take calls from the host and the tests.
// Application.systemLanguage follows the LANG environment variable; CaptureScreenshot writes a blank
// placeholder image, as nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android }
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		public static float realtimeSinceStartup { get; private set; }
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0f; timeScale = 1f; }
		internal static void Advance(float dt)
		{
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath { get; internal set; }
		/// <summary>The device's language: the LANG environment variable's (de_DE.UTF-8 is German) at each
		/// start, English when unset or unknown; tests may set it.</summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		const string LanguageCodes = "af ar eu be bg ca zh cs da nl en et fo fi fr de el he hu is id it ja ko lv lt no pl pt ro ru sh sk sl es sv th tr uk vi";
		internal static SystemLanguage Language(string lang)
		{
			int i = Array.IndexOf(LanguageCodes.Split(' '), (lang ?? "").Split('_', '.', '@')[0].ToLowerInvariant());
			return i < 0 ? SystemLanguage.English : (SystemLanguage)i;
		}
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static int targetFrameRate = -1;

		public static void LoadLevel(int index) { Engine.RequestLevel(index); }
		public static void LoadLevel(string name) { Engine.RequestLevel(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(int index) { return new AsyncOperation(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(Engine.SceneIndex(name)); }
		/// <summary>The name is taken under persistentDataPath, as on a phone.</summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.Combine(persistentDataPath ?? ".", filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR42mNgAAAAAgAB5Sfe/AAAAABJRU5ErkJggg=="));
		}
		public static void Quit()
		{
			foreach (MonoBehaviour b in Engine.behaviours.ToArray())
				if (!b.destroyed) Engine.Call(b, "OnApplicationQuit", null, false);
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		static readonly List<AsyncOperation> running = new List<AsyncOperation>();
		readonly int level;
		int frames;
		public float progress { get; private set; }
		public bool isDone { get; private set; }
		internal AsyncOperation(int level) { this.level = level; running.Add(this); }
		// Loads in a few frames: progress grows, then the scene is swapped at the end of a frame.
		internal static void StepAll()
		{
			foreach (AsyncOperation op in running.ToArray())
			{
				if (++op.frames < 4) { op.progress = op.frames * 0.3f; continue; }
				running.Remove(op);
				Engine.RequestLevel(op.level);
				op.progress = 1f;
				op.isDone = true;
			}
		}
		internal static void Reset() { running.Clear(); }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch[]> queued = new List<Touch[]>();
		static readonly HashSet<KeyCode> keysQueued = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static readonly List<GameObject> targets = new List<GameObject>();
		static Touch[] current = new Touch[0];
		internal static GameObject touched;

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetButtonDown(string button) { return false; }
		public static bool GetButtonUp(string button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		/// <summary>Host and tests: the key is down during the next frame.</summary>
		public static void PressKey(KeyCode key) { keysQueued.Add(key); }
		/// <summary>Host and tests: a finger touches the object in the next frame and lifts in the one after.</summary>
		public static void Tap(GameObject target)
		{
			Vector2 p = new Vector2(Screen.width / 2, Screen.height / 2);
			Queue(target, Make(TouchPhase.Began, p, Vector2.zero), Make(TouchPhase.Ended, p, Vector2.zero));
		}
		/// <summary>Host and tests: a finger goes down, moves by delta over the given frames, and lifts.</summary>
		public static void Drag(Vector2 delta, int frames)
		{
			Vector2 p = new Vector2(Screen.width / 2, Screen.height / 2), step = delta / frames;
			List<Touch> list = new List<Touch> { Make(TouchPhase.Began, p, Vector2.zero) };
			for (int i = 1; i <= frames; i++) list.Add(Make(TouchPhase.Moved, p + step * i, step));
			list.Add(Make(TouchPhase.Ended, p + delta, Vector2.zero));
			Queue(null, list.ToArray());
		}
		static Touch Make(TouchPhase phase, Vector2 p, Vector2 d)
		{
			return new Touch { phase = phase, position = p, deltaPosition = d, deltaTime = Engine.FrameTime };
		}
		static void Queue(GameObject target, params Touch[] frames)
		{
			foreach (Touch t in frames) { queued.Add(new[] { t }); targets.Add(target); }
		}

		internal static void NextFrame()
		{
			keys.Clear(); keys.UnionWith(keysQueued); keysQueued.Clear();
			current = new Touch[0]; touched = null;
			if (queued.Count == 0) return;
			// The touched object stays the hit of raycasts for the whole frame of each touch phase.
			current = queued[0]; touched = targets[0];
			queued.RemoveAt(0); targets.RemoveAt(0);
		}
		internal static void Reset() { queued.Clear(); targets.Clear(); keys.Clear(); keysQueued.Clear(); current = new Touch[0]; touched = null; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		// The hit geometry is not rebuilt: a ray made from a touch hits the object that was touched.
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			GameObject t = Input.touched;
			if (ray.direction == Vector3.zero || t == null || !t.activeInHierarchy) return false;
			Collider c = t.collider;
			if (c == null || !c.enabled) return false;
			hit.collider = c;
			hit.point = t.transform.position;
			return true;
		}
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in phone"; } }
		public static string operatingSystem { get { return "Android OS (stand-in)"; } }
	}

	public static class RenderSettings
	{
		public static float fogStartDistance, fogEndDistance;
		public static Color fogColor;
	}

	public static class Resources
	{
		static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();
		/// <summary>Where the data files of src/Resources are copied next to the program.</summary>
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Host: registers a prefab under a Resources folder name.</summary>
		public static void Add(string path, GameObject prefab)
		{
			if (!assets.ContainsKey(path)) assets[path] = new List<Object>();
			assets[path].Add(Engine.Asset(prefab));
		}
		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> list;
			return assets.TryGetValue(path, out list) ? list.FindAll(o => type.IsInstanceOfType(o)).ToArray() : new Object[0];
		}
		/// <summary>A text file of src/Resources (its name without the extension) as a TextAsset.</summary>
		public static Object Load(string path)
		{
			foreach (string file in Directory.Exists(Folder) ? Directory.GetFiles(Folder) : new string[0])
				if (Path.GetFileNameWithoutExtension(file) == path) return new TextAsset(path, File.ReadAllText(file));
			return null;
		}
		public static void UnloadUnusedAssets() { }
		internal static void Reset() { assets.Clear(); AsyncOperation.Reset(); }
	}

	public static class Debug
	{
		/// <summary>Every line logged since the engine was reset, for the tests.</summary>
		public static readonly List<string> History = new List<string>();
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }
		static void Write(string line) { History.Add(line); Console.WriteLine(line); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class GUILayout
	{
		// Nothing is drawn: a button remembers its text, and is pressed in the frame after Tap(text).
		static string tapped, pressed;
		static List<string> drawing = new List<string>();
		/// <summary>The texts of the buttons drawn in the last frame.</summary>
		public static List<string> Drawn { get; private set; } = new List<string>();

		public static void BeginArea(Rect area) { }
		public static void EndArea() { }
		public static bool Button(string text) { drawing.Add(text); return text == pressed; }

		/// <summary>Host and tests: the button with that text is pressed in the next frame.</summary>
		public static void Tap(string text) { tapped = text; }
		internal static void Frame(Action onGUI)
		{
			pressed = tapped; tapped = null;
			onGUI();
			Drawn = drawing; drawing = new List<string>(); pressed = null;
		}
		internal static void Reset() { tapped = pressed = null; drawing = new List<string>(); Drawn = new List<string>(); }
	}

	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject[] objects, GameObject root) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? ".", "PlayerPrefs.json"); } }

		static JsonElement Box<T>(T v) { return JsonSerializer.SerializeToElement(v); }
		public static void SetInt(string key, int value) { values[key] = Box(value); }
		public static void SetFloat(string key, float value) { values[key] = Box(value); }
		public static void SetString(string key, string value) { values[key] = Box(value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e; int i;
			return values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out i) ? i : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement e;
			return values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			JsonElement e;
			return values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
		internal static void Load()
		{
			values = File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
				: new Dictionary<string, JsonElement>();
		}
	}
}
