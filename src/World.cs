/*
 * A world builds its levels, numbered 1 to numberOfLevels, when it is made; its lock follows its
 * first level, and IsFirst and IsLast compare it by reference against WorldsManager's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class World {
	public int worldNumber;
	public string backgroundSpriteName;
	public List<Level> levels = new List<Level>();

	public World(int worldNumber, int numberOfLevels) {
		this.worldNumber = worldNumber;
		backgroundSpriteName = "World" + worldNumber;
		for (int i = 1; i <= numberOfLevels; i++) {
			levels.Add(new Level(worldNumber, i));
		}
	}

	public string GetWorldName() {
		return LocalizationManager.GetString("World" + worldNumber);
	}

	/// <summary>
	/// A world is locked while its first level is.
	/// </summary>
	public bool IsLocked() {
		// With numberOfLevels zero or less the list is empty and this index throws.
		return levels[0].locked;
	}

	public bool IsFirst() {
		return WorldsManager.Instance.GetWorlds()[0] == this;
	}

	public bool IsLast() {
		List<World> worlds = WorldsManager.Instance.GetWorlds();
		return worlds[worlds.Count - 1] == this;
	}
}
