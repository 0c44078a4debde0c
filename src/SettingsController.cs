/*
 * Mirrors the sound, music and blood preferences in three toggles. Each preference defaults to on.
 * Sound and music changes go through SoundManager, while the blood toggle writes its preference
 * directly.
 */
using UnityEngine;

[AddComponentMenu("NinjaTwinz/Controllers/SettingsController")]
public class SettingsController : GUIElement {

	public Toggle soundToggle;
	public Toggle musicToggle;
	public Toggle bloodToggle;

	// Use this for initialization
	void Start () {
		Debug.Log("SETTINGS CONTROLLER!!!");
		UpdateToggleStatesFromPrefs();
	}
	
	private void UpdateToggleStatesFromPrefs() {
		// The toggles are set from stored preferences, with true used when a key is absent.
		soundToggle.SetOn(PrefsManager.getBoolPrefValue("pref_sound_enabled", true));
		musicToggle.SetOn(PrefsManager.getBoolPrefValue("pref_music_enabled", true));
		bloodToggle.SetOn(PrefsManager.getBoolPrefValue("pref_blood_enabled", true));
	}

	public void SoundToggled() {
		if (soundToggle != null) {
			SoundManager.SetSoundEnabled(soundToggle.IsOn());
		}
	}
		
	public void MusicToggled() {
		if (musicToggle != null) {
			SoundManager.SetMusicEnabled(musicToggle.IsOn());
			// Turning music on also restarts the menu music.
			if (musicToggle.IsOn()) {
				SoundManager.PlayMenuMusic(true);
			}
		}
	}

	public void BloodToggled() {
		if (bloodToggle != null) {
			PrefsManager.setBoolPrefValue("pref_blood_enabled", bloodToggle.IsOn());
		}
	}

}
