using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine: no objects, no prefs, no printed lines.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		// The game's own statics outlive a scene, as in one run of the game: start each test afresh.
		SoundManager.SOUNDS_ARE_ON = true;
		SoundManager.StopMusic();
		Host.Echo = false;
		Host.Reset();
		Scenes.RegisterAll();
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

	protected static bool Printed(string line)
	{
		return Host.Lines.Contains(line);
	}

	protected static void AssertPrinted(string line)
	{
		Assert.True(Printed(line), "expected \"" + line + "\" in:\n" + string.Join("\n", Host.Lines.TakeLast(60)));
	}
}
