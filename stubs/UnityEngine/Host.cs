// Stand-in for the Unity player itself (Unity engine; not available here): what the start program and tests use to lay out scenes, run frames, give input and read what happened.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<string> Lines = new List<string>();
		public static bool Echo = true;
		// Exceptions thrown by scripts (Unity logs them and goes on; so does the loop, printing a [log] line).
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static void Print(string tag, string text)
		{
			string line = "[" + tag + "] " + text;
			Lines.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

		// Several assets may share a path (the sprites of a sheet).
		public static void RegisterResource(string path, Object asset)
		{
			if (!Engine.resources.TryGetValue(path, out List<Object> list)) Engine.resources[path] = list = new List<Object>();
			list.Add(asset);
		}

		public static GameObject MakePrefab(GameObject go) { return Engine.MakePrefab(go); }

		// Runs build as a scene builder runs: the objects it makes wake (Awake, OnEnable) when it returns.
		public static void Build(Action build) { Engine.Build(build); }

		static string prefsFile;
		public static string PrefsFile
		{
			get { return prefsFile; }
			set
			{
				prefsFile = value;
				if (value != null && File.Exists(value)) PlayerPrefs.Load(value);
			}
		}

		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static SystemLanguage Language = LanguageFromEnvironment();

		static SystemLanguage LanguageFromEnvironment()
		{
			string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
			return lang.StartsWith("nb") || lang.StartsWith("nn") || lang.StartsWith("no") ? SystemLanguage.Norwegian : SystemLanguage.English;
		}

		public static List<Touch> Touches = new List<Touch>();
		public static Vector3 MousePosition;
		public static HashSet<int> MouseButtons = new HashSet<int>();
		public static HashSet<string> Keys = new HashSet<string>(), KeysUp = new HashSet<string>();
		public static string PressGui;
		public static readonly List<string> GuiTexts = new List<string>();
		public static float FrameTime = 1f / 60f;

		public static string SceneName { get; internal set; }

		public static void LoadScene(string name) { Engine.LoadScene(name); }

		public static void Frame() { Engine.Frame(); }

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Seconds(float s) { Frames((int)Math.Ceiling(s / FrameTime - 1e-4)); }

		public static void Reset()
		{
			Engine.Clear();
			Time.Reset();
			PlayerPrefs.values.Clear();
			prefsFile = null;
			Touches.Clear(); MouseButtons.Clear(); Keys.Clear(); KeysUp.Clear();
			MousePosition = Vector3.zero;
			PressGui = null;
			Lines.Clear(); GuiTexts.Clear(); Exceptions.Clear();
			SceneName = null;
			Platform = RuntimePlatform.Android;
			Language = LanguageFromEnvironment();
			FrameTime = 1f / 60f;
			UnityEngine.Advertisements.Advertisement.HostReset();
			SmartIAP.HostReset();
		}
	}
}
