/*
 * Tints this object's Image with the current world's color, using world one when no Scorekeeping
 * instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldColor : MonoBehaviour {
    public Color[] worldColors;


	// Use this for initialization
	void Start () {
        int worldNumber = 1;
        if (Scorekeeping.Instance != null) {
            worldNumber = Scorekeeping.Instance.worldNumber;
        }
        // World numbers start at 1, so world 3 uses worldColors[2], and the array needs at least
        // worldNumber entries.
        gameObject.GetComponent<Image>().color = worldColors[worldNumber - 1];
    }
    

}
