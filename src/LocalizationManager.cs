/*
 * Looks up localized text, choosing Norwegian when the device language is Norwegian and English
 * otherwise.
 */
using UnityEngine;

public class LocalizationManager : MonoBehaviour {

	const bool showDebugPanel = false;

	private static void SetLanguage()
	{
		if(Application.systemLanguage == SystemLanguage.Norwegian){
			Localization.language = "Norsk";
		}else{
			Localization.language = "English";
		}
	}

	public static string GetString(string key)
	{
		// The language is set again on every lookup, so text follows the current system language.
		SetLanguage();
		return Localization.Get(key);
	}
}
