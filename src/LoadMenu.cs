/*
 * Startup script that fixes the frame rate at 60 and then loads the tutorial level on first run or
 * the main menu otherwise.
 */
using UnityEngine;

public class LoadMenu : MonoBehaviour {

	private static bool forceTutorialOnStartup = false;

	void Start()
	{
		Application.targetFrameRate = 60;
		// With vSync on, Unity ignores targetFrameRate, so it is turned off here.
		QualitySettings.vSyncCount = 0;

		LoadMainMenu();
	}

	public static void LoadMainMenu()
	{	
		string nextLevel = "MenuNewUI";

		// Load tutorial at first run
		if (forceTutorialOnStartup || PrefsManager.getBoolPrefValue("pref_tutorial_enabled", true))
		{
			// Disable tutorial-flag until finished
			PrefsManager.setBoolPrefValue("pref_tutorial_enabled",false);

			// The tutorial scene runs on first run or when forced by the static flag.
			nextLevel = "LA0";
		}

		Application.LoadLevel(nextLevel);
		
	}

	public static void BackToMainMenu()
	{
		Application.LoadLevel("MenuNewUI");
	}
}
