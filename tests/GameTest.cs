using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine: no objects, no prefs, no printed lines.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Echo = false;
		Host.Reset();
		NewProcess();
		Host.Language = SystemLanguage.English;
		Scenes.RegisterAll();
	}

	/// <summary>The game's own statics outlive a scene, as in one run of the app: set them as a fresh start of it has them.</summary>
	protected static void NewProcess()
	{
		SoundManager.SOUNDS_ARE_ON = true;
		SoundManager.StopMusic();
		FunGridManager.paused = false;
		Scorekeeping.startWithIntro = true;
		Scorekeeping.tutorialCount = 0;
		IntroController.introShown = false;
		WorldsManager.Instance.selectedWorld = null;
		SetStatic(typeof(SmartIAPListener), "_instanceFound", false);
		SetStatic(typeof(UIManager), "menuSeenBefore", false);
		SetStatic(typeof(AdsCanvas), "adsShown", 0);
		SetStatic(typeof(AdsCanvas), "tiredShown", 0);
		Host.Lines.Clear();
	}

	protected static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	public void Dispose()
	{
		Host.Reset();
	}

	/// <summary>Runs the start program with these arguments, as its command line would.</summary>
	protected static void Run(params string[] args)
	{
		Program.Run(args);
	}

	/// <summary>Goes on with more of the start program's steps in the scene that runs.</summary>
	protected static void Steps(params string[] steps)
	{
		foreach (string step in steps) Program.Step(step);
	}

	protected static bool Printed(string line)
	{
		return Host.Lines.Contains(line);
	}

	protected static void AssertPrinted(string line)
	{
		Assert.True(Printed(line), "expected \"" + line + "\" in:\n" + string.Join("\n", Host.Lines.TakeLast(60)));
	}
}
