/*
 * Touch button that plays one of five music tracks, picked by index, when an AudioController
 * exists, then loads the named level.
 */
using UnityEngine;

public class Normalknapp : TouchZoneComponent {

	public string level;
	public int music;

	public override void touchStart()
	{
		if(FindObjectOfType<AudioController>()!=null)
		{
			string[] musicList = new string[]{"flute1","flute2","ompa1","ompa2","slowbeat"};
			// music must be 0 to 4 to index this list.
			AudioController.PlayMusic(musicList[music]);
		}
		Application.LoadLevel (level);
	}
}
