// The start program: plays Unity's part for the game in src/ and no more. It registers a builder for
// each scene the game loads (example/Scenes/), runs the frames, feeds taps and button presses from the
// command line and prints what happens.
//
//   dotnet run --project example -- [--prefs FILE] [--platform android|iphone] [SCENE] [STEP...]
//   STEP: frames:N | seconds:S | tap:left | tap:right | fps:N | click:Component[@object].method[:arg] | gui:LABEL
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const string FirstScene = "Intro";

	public static int Main(string[] args)
	{
		Run(args);
		return 0;
	}

	/// <summary>Runs the game as the command line says; tests call this too.</summary>
	public static void Run(params string[] args)
	{
		Scenes.RegisterAll();
		int i = 0;
		for (; i < args.Length && args[i].StartsWith("--"); i += 2)
		{
			if (args[i] == "--prefs") Host.PrefsFile = args[i + 1];
			else if (args[i] == "--platform") Host.Platform = args[i + 1] == "iphone" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
		}
		Host.LoadScene(i < args.Length && !args[i].Contains(':') ? args[i++] : FirstScene);
		Host.Frame();
		if (i == args.Length) Host.Frames(300);
		for (; i < args.Length; i++) Step(args[i]);
		PrintScreen();
		PlayerPrefs.Save(); // as Unity does when the app quits
	}

	public static void Step(string step)
	{
		string[] part = step.Split(':', 3);
		switch (part[0])
		{
			case "frames": Host.Frames(int.Parse(part[1])); break;
			case "seconds": Host.Seconds(float.Parse(part[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "tap": Tap(part[1] == "right" ? 0.75f : 0.25f); break;
			case "fps": Host.FrameTime = 1f / int.Parse(part[1]); break;
			case "click": Click(part[1], part.Length > 2 ? part[2] : null); break;
			case "gui": Host.PressGui = part[1]; Host.Frame(); break;
			default: throw new ArgumentException("unknown step " + step);
		}
	}

	/// <summary>A finger down on one half of the screen for a frame, then up.</summary>
	public static void Tap(float x)
	{
		Vector2 at = new Vector2(x * Screen.width, 0.5f * Screen.height);
		Host.Touches.Add(new Touch { fingerId = 1, position = at, phase = TouchPhase.Began });
		Host.Frame();
		Host.Touches.Add(new Touch { fingerId = 1, position = at, phase = TouchPhase.Ended });
		Host.Frame();
	}

	/// <summary>What a wired button does: calls the public handler on the scene's component (on the
	/// object of that name after '@'), then runs a frame.</summary>
	public static void Click(string target, string arg)
	{
		string[] names = target.Split('.');
		string[] typeAndObject = names[0].Split('@');
		Type type = typeof(Scorekeeping).Assembly.GetType(typeAndObject[0]);
		UnityEngine.Object component = UnityEngine.Object.FindObjectsOfType(type).Cast<Component>()
			.FirstOrDefault(c => typeAndObject.Length == 1 || c.gameObject.name == typeAndObject[1]);
		if (component == null) throw new InvalidOperationException("no " + names[0] + " in scene " + Host.SceneName);
		MethodInfo method = type.GetMethods().First(m => m.Name == names[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
		object[] values = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
		method.Invoke(component, values);
		Host.Frame();
	}

	/// <summary>Prints the enabled texts of active objects (on a shown canvas).</summary>
	public static void PrintScreen()
	{
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			if (text.enabled && (text.canvas == null || text.canvas.enabled) && !string.IsNullOrEmpty(text.text)) Host.Print("screen", text.gameObject.name + ": " + text.text);
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (label.enabled && !string.IsNullOrEmpty(label.text)) Host.Print("screen", label.gameObject.name + ": " + label.text);
		foreach (string text in Host.GuiTexts) Host.Print("screen", text);
	}
}
