// Stand-in for UnityEngine.Time, Screen, Input, Touch, Application, QualitySettings, PlayerPrefs, Resources, Debug, GUI and Gizmos (Unity engine; not available here): driven and read through Host.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, fixedNow, real;
		internal static float delta;
		internal static int frames;
		// True while FixedUpdate steps run: time and deltaTime are then the fixed step's.
		internal static bool inFixed;

		public static float time { get { return (float)(inFixed ? fixedNow : now); } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static int frameCount { get { return frames; } }

		internal static void Reset()
		{
			now = fixedNow = real = 0;
			delta = 0;
			frames = 0;
			inFixed = false;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum TouchPhase { Began, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase) : this()
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}

		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static Touch[] touches { get { return Host.Touches.ToArray(); } }
		// As Unity on a phone (Input.simulateMouseWithTouches): the first touch is also the mouse, its button 0 down until the touch ends.
		public static Vector3 mousePosition { get { return Host.Touches.Count > 0 ? (Vector3)Host.Touches[0].position : Host.MousePosition; } }
		public static bool GetMouseButton(int button)
		{
			return Host.MouseButtons.Contains(button) || button == 0 && Host.Touches.Exists(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		}
		public static bool GetKey(string name) { return Host.Keys.Contains(name); }
		public static bool GetKeyUp(string name) { return Host.KeysUp.Contains(name); }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { English = 10, German = 15, Norwegian = 26 }

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static SystemLanguage systemLanguage { get { return Host.Language; } }

		// Loads at the end of the frame.
		public static void LoadLevel(string name)
		{
			if (Engine.KnownScene(name)) Engine.pendingScene = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation(name);
			if (Engine.KnownScene(name)) Engine.asyncLoads.Add(op);
			else op.isDone = true;
			return op;
		}

		public static void OpenURL(string url) { Host.Print("url", url); }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }

		// Writes Host.PrefsFile as "key=value" lines, if the host named one.
		public static void Save()
		{
			if (Host.PrefsFile != null)
				File.WriteAllLines(Host.PrefsFile, values.OrderBy(p => p.Key, System.StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
		}

		internal static void Load(string file)
		{
			values.Clear();
			foreach (string line in File.ReadAllLines(file))
			{
				int i = line.LastIndexOf('=');
				if (i > 0 && int.TryParse(line.Substring(i + 1), out int v)) values[line.Substring(0, i)] = v;
			}
		}
	}

	// Assets the host registered with Host.RegisterResource; a path with nothing there gives null / an empty array.
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Engine.resources.TryGetValue(path, out List<Object> list) && list.Count > 0 ? list[0] : null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var found = new List<T>();
			foreach (KeyValuePair<string, List<Object>> entry in Engine.resources)
				if (entry.Key == path || entry.Key.StartsWith(path + "/"))
					found.AddRange(entry.Value.OfType<T>());
			return found.ToArray();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print("log", Text(message)); }
		public static void LogWarning(object message) { Host.Print("log", Text(message)); }
		public static void LogError(object message) { Host.Print("log", Text(message)); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	// Immediate-mode GUI: what is drawn goes to Host.GuiTexts; the button labelled Host.PressGui is pressed once.
	public static class GUI
	{
		public static void Box(Rect position, string text) { Host.GuiTexts.Add(text); }
		public static void Label(Rect position, string text) { Host.GuiTexts.Add(text); }

		public static bool Button(Rect position, string text)
		{
			Host.GuiTexts.Add(text);
			if (text == null || text != Host.PressGui) return false;
			Host.PressGui = null;
			return true;
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
