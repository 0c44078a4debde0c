/*
 * Persistent settings object. It starts the ad service when the platform supports it and seeds the
 * sound, music and blood flags to true on first run. It copies the sound flag into SoundManager
 * and survives scene loads. Booleans are stored in PlayerPrefs as 0 or 1.
 */
using UnityEngine;
using System;

using UnityEngine.Advertisements;


public class PrefsManager : MonoBehaviour
{
  public const string SOUND_PREF_KEY = "pref_sound_enabled";
  public const string MUSIC_PREF_KEY = "pref_music_enabled";
  public const string BLOOD_PREF_KEY = "pref_blood_enabled";
  public const string SHOW_TUTORIAL_PREF_KEY = "pref_tutorial_enabled";

  public static string menuStartingPoint = string.Empty;

const string AD_LEVEL = "ad_level";

  void Awake()
  {
    if (Advertisement.isSupported)
    {
      Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
    }
    else
    {
      Debug.Log("Platform not supported");
    }
  }

	// Use this for initialization
	void Start ()
	{
	  // Test if sound_enabled_key exists
	  if(!PlayerPrefs.HasKey(SOUND_PREF_KEY))
	  {
		// If it doesnt, set its value to true
		Debug.Log("Set default value for SOUND_PREF_KEY to true");
		setBoolPrefValue(SOUND_PREF_KEY, true);
	    // The sound setting is mirrored into SoundManager at startup, whether it was just seeded
	    // or read back.
	    SoundManager.SOUNDS_ARE_ON = true;
	  }
	  else
	  {
	    Debug.Log("Sound "+getBoolPrefValue(SOUND_PREF_KEY));
	    SoundManager.SOUNDS_ARE_ON = getBoolPrefValue(SOUND_PREF_KEY);
	  }
	  
	  // Test if music_enabled_key exists
	  if(!PlayerPrefs.HasKey(MUSIC_PREF_KEY))
	  {
		// If it doesnt, set its value to true
		Debug.Log("Set default value for MUSIC_PREF_KEY to true");
		setBoolPrefValue(MUSIC_PREF_KEY, true);
      }
      
    if(!PlayerPrefs.HasKey(BLOOD_PREF_KEY))
    {
      Debug.Log("Set default value for BLOOD_PREF_KEY to true");
      setBoolPrefValue(BLOOD_PREF_KEY, true);
    }

    // Keeps this object, and the settings it loaded, alive across scene changes.
    DontDestroyOnLoad(this);
	}
	  
	public static bool getBoolPrefValue(string key)
	{
	  if(PlayerPrefs.HasKey(key))
      {
		return Convert.ToBoolean(PlayerPrefs.GetInt(key));
	  }
	  else
	  {
		Debug.Log("Missing Key: " + key);
		// Without a stored key, this overload treats the setting as enabled.
		return true;
	  }
	}
	
	public static bool getBoolPrefValue(string key, bool defaultValue)
	{
		if(PlayerPrefs.HasKey(key))
		{
			return Convert.ToBoolean(PlayerPrefs.GetInt(key));
		}
		else
		{
			Debug.Log("Missing Key: " + key);
			return defaultValue;
		}
	}
	
	public static void setBoolPrefValue(string key, bool value)
	{
		// Saves immediately, so the change is written to disk even if the app stops.
		PlayerPrefs.SetInt(key, Convert.ToInt16(value));
		PlayerPrefs.Save();
	}

}
