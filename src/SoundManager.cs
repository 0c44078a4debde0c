using UnityEngine;

/// <summary>
/// Plays the game's sounds and music through the audio toolkit. A sound's audio id is its SoundType
/// name. Sounds are silent while SOUNDS_ARE_ON is false; music plays only while the music pref is on.
/// </summary>
public static class SoundManager {
	public enum SoundType {
		ButtonPress,
		Close,
		DoubleJump,
		GhostCollected,
		Jump,
		LevelSelect,
		MainMenu,
		NinjaCollided1,
		NinjaLanded1,
		Open,
		Sprettbrett,
		Sprettsopp1,
		Sprettsopp2,
		Star3,
		SwordHit,
		SwordSwosh,
		TNTExplosion,
		WorldSelect
	}

	/// <summary>
	/// Set from the sound pref by PrefsManager and SetSoundEnabled.
	/// </summary>
	public static bool SOUNDS_ARE_ON = true;

	private static string currentMusic;

	public static void PlaySound(SoundType sound) {
		playSound(sound.ToString());
	}

	public static void PlaySound(SoundType sound, float volume) {
		if (SOUNDS_ARE_ON) {
			AudioController.Play(sound.ToString(), volume);
		}
	}

	public static void PlaySplat() {
		playSound("splat");
	}

	public static void PlayGong() {
		playSound("gong");
	}

	private static void playSound(string audioID) {
		if (SOUNDS_ARE_ON) {
			AudioController.Play(audioID);
		}
	}

	/// <summary>
	/// Without restart the menu music keeps playing when it already is.
	/// </summary>
	public static void PlayMenuMusic(bool restart) {
		playMusic("flute1", restart);
	}

	public static void PlayTutorialMusic() {
		playMusic("flute2", false);
	}

	public static void PlayWorldMusic(World world) {
		playMusic("ompa" + world.worldNumber, false);
	}

	public static void PlayDieMusic(int world) {
		playMusic("slowbeat", true);
	}

	public static void StopMusic() {
		currentMusic = null;
		AudioController.StopMusic();
	}

	private static void playMusic(string audioID, bool restart) {
		if (!PrefsManager.getBoolPrefValue(PrefsManager.MUSIC_PREF_KEY) || (!restart && audioID == currentMusic)) {
			return;
		}
		currentMusic = audioID;
		AudioController.PlayMusic(audioID);
	}

	public static void SetSoundEnabled(bool enabled) {
		SOUNDS_ARE_ON = enabled;
		PrefsManager.setBoolPrefValue(PrefsManager.SOUND_PREF_KEY, enabled);
	}

	public static void SetMusicEnabled(bool enabled) {
		PrefsManager.setBoolPrefValue(PrefsManager.MUSIC_PREF_KEY, enabled);
		if (!enabled) {
			StopMusic();
		}
	}

	public static void SetMusicVolume(float volume) {
		AudioController.SetCategoryVolume("Music", volume);
	}
}
