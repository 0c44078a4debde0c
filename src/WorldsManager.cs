using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The worlds and their levels, made once on first use and kept for the whole session, so the
/// same objects come back on every call. The tutorial is level 0 of world 1 but not in its list.
/// </summary>
public class WorldsManager {
	private static WorldsManager instance;

	public static WorldsManager Instance {
		get {
			if (instance == null) {
				instance = new WorldsManager();
			}
			return instance;
		}
	}

	public World selectedWorld;

	private List<World> worlds = new List<World>();
	private Level tutorial;

	private WorldsManager() {
		worlds.Add(new World(1, 8));
		worlds.Add(new World(2, 8));
		tutorial = new Level(1, 0);
	}

	public List<World> GetWorlds() {
		return worlds;
	}

	/// <summary>
	/// Null when there is no world with that number.
	/// </summary>
	public World GetWorld(int worldNumber) {
		return worlds.Find(w => w.worldNumber == worldNumber);
	}

	public Level GetLevelInWorld(int worldNumber, int levelNumber) {
		if (worldNumber == tutorial.worldNumber && levelNumber == tutorial.levelNumber) {
			return tutorial;
		}
		return GetWorld(worldNumber).levels[levelNumber - 1];
	}

	/// <summary>
	/// The next level in the same world, else the first level of the next world, else null. After
	/// the tutorial comes level 1 of world 1.
	/// </summary>
	public Level GetNextLevel(Level level) {
		World world = GetWorld(level.worldNumber);
		int next = world.levels.IndexOf(level) + 1;
		if (next < world.levels.Count) {
			return world.levels[next];
		}
		World nextWorld = GetWorld(level.worldNumber + 1);
		if (nextWorld == null) {
			return null;
		}
		return nextWorld.levels[0];
	}
}
