using UnityEngine;
using System;

/// <summary>
/// One level of a world. Record, stars, saved achievements and the lock are read from Savings each
/// time they are asked for; a bought world pack unlocks every level of its world.
/// </summary>
public class Level {
	public int worldNumber;
	public int levelNumber;
	public bool endless;
	public string levelScene;
	public LevelAchievements levelAchievements;

	public Level(int worldNumber, int levelNumber) {
		this.worldNumber = worldNumber;
		this.levelNumber = levelNumber;
		// World 1 is "A", world 2 "B": level 3 of world 2 is the scene "LB3".
		levelScene = "L" + (char)('A' + worldNumber - 1) + levelNumber;

		Type achievementsType = Type.GetType("W" + worldNumber + "L" + levelNumber + "LevelAchievements");
		if (achievementsType != null) {
			levelAchievements = (LevelAchievements)Activator.CreateInstance(achievementsType);
		} else {
			levelAchievements = new DefaultLevelAchievements();
		}
	}

	public int record {
		get { return Savings.getRecord(worldNumber, levelNumber); }
	}

	public int stars {
		get { return Savings.getStars(worldNumber, levelNumber); }
	}

	public bool[] savedAchievements {
		get { return Savings.getAchievements(worldNumber, levelNumber); }
	}

	public bool locked {
		get { return Savings.isLocked(worldNumber, levelNumber) && !PurchaseManager.HasPurchasedWorldLevelPack(worldNumber); }
	}
}
