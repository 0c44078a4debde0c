// Stand-in for the audio toolkit's AudioController/AudioObject (a Unity audio plug-in; not available here): each sound or music start prints one line.
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static AudioObject Play(string audioID)
	{
		Host.Print("audio", audioID);
		return new AudioObject();
	}

	public static AudioObject Play(string audioID, float volume)
	{
		Host.Print("audio", audioID + " volume " + volume);
		return new AudioObject();
	}

	public static void SetCategoryVolume(string category, float volume)
	{
		Host.Print("music", category + " volume " + volume);
	}

	public static AudioObject PlayMusic(string audioID)
	{
		Host.Print("music", audioID);
		return new AudioObject();
	}

	public static void StopMusic()
	{
		Host.Print("music", "stop");
	}
}

// The sound that a Play call started.
public class AudioObject
{
}
