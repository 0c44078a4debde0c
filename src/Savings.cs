/*
 * Stores per-level progress in PlayerPrefs under keys built from a prefix, the world and the
 * level; world 2, level 3 gives "record14_2_3". It keeps best scores, lock flags and three
 * achievement flags per level, and derives stars from the best score. Each write saves
 * immediately.
 */
using UnityEngine;
using System;

public class Savings : MonoBehaviour
{
  public static string recordString = "record14_";
  public static string lockedString = "locked14_";
  public static string achievementString = "a14_";

  public static void saveRecord (int world, int level, int score)
  {
    string id = recordString+world+"_"+level;
    // A score is written only when no record exists or it beats the stored one.
    if (isRecord (world, level, score)) {
      PlayerPrefs.SetInt (id, score);
      PlayerPrefs.Save ();
    }
  }

  public static void lockLevel(int world, int level)
  {
    PlayerPrefs.SetInt (lockedString+world+"_"+level, Convert.ToInt16(true));
    PlayerPrefs.Save ();
  }

  public static void unlockLevel(int world, int level)
  {
    PlayerPrefs.SetInt (lockedString+world+"_"+level, Convert.ToInt16(false));
    PlayerPrefs.Save ();
  }

  public static bool isLocked(int world, int level)
  {  
    // World 1, level 1 is always playable; any other level stays locked until a lock flag of 0 is
    // stored.
    if (world == 1 && level == 1) {
      return false;
    }
    if (PlayerPrefs.HasKey (lockedString+world+"_"+level)) {
      return Convert.ToBoolean (PlayerPrefs.GetInt (lockedString+world+"_"+level));
    }
    return true;
  }

  public static bool isRecord (int world, int level, int score)
  {
    string id = recordString+world+"_"+level;
    if (PlayerPrefs.HasKey (id)) {
      if (PlayerPrefs.GetInt (id) < score) {
        return true;
      }
    } else {
      return true;
    }
    return false;
  }

  public static int getRecord (int world, int level)
  {
    string id = recordString + world + "_" + level;
    if (PlayerPrefs.HasKey (id)) {
      return PlayerPrefs.GetInt (id); 
    } else {
      return 0;
    }
  }

  public static int getStars(int world, int level) {
    if(PlayerPrefs.HasKey (recordString + world + "_" + level))
    {
      // Integer division turns scores into stars; for example, 350 gives (350-100)/100 = 2, and
      // 150 gives 0.
      return (PlayerPrefs.GetInt(recordString + world + "_" + level)-100)/100;
    }
    return 0;
  }

  public static void saveAchievement (int world, int level, int achievementNo)
  {
    // The achievement key puts the achievement number before the world and level, for example
    // "a14_0_2_3".
    PlayerPrefs.SetInt (achievementString + achievementNo+"_"+world+"_"+level, 1);
    PlayerPrefs.Save ();
  }

  public static bool[] getAchievements (int world, int level)
  {
    // Each level has three achievement slots, indexed 0 to 2.
    bool[] retur = new bool[3];
    for (int i = 0; i < retur.Length; i++) {
      retur [i] = getAchievement (world, level, i);
    }
    return retur;
  }

  public static bool getAchievement (int world, int level, int achievementNo)
  {
    if (PlayerPrefs.HasKey (achievementString+achievementNo + "_" + world + "_" + level)) {
      // Only a stored value of 1 counts as earned.
      if (PlayerPrefs.GetInt (achievementString + achievementNo + "_" + world + "_" + level) == 1) {
        return true;
      } else {
        return false;
      }
    } else {
      return false;
    }
  }
}
