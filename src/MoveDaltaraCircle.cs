/*
 * After 4 s plus delay, moves the object along path over duration. It splits the same span into
 * equal, back-to-back scale tweens, one per entry of scale; an empty scale array adds none.
 */
using UnityEngine;
using System.Collections;

public class MoveDaltaraCircle : MonoBehaviour {


	public Vector3[] path;
	public Vector3[] scale;
	public float duration = 2.5f;
	public float delay = 0.9f;

	// Use this for initialization
	void Start () {
		Hashtable arg = iTween.Hash("path", path, "movetopath", false, "time", duration, "delay", 4f+ delay, "easetype", iTween.EaseType.linear);
		iTween.MoveTo(gameObject, arg );

		int i = 0;
		foreach (Vector3 curScale in scale){
			// With duration 2.5 and 5 scales, each step takes 0.5 s, and the third (i = 2) starts
			// at 4 + 0.9 + 0.5 * 2 = 5.9 s.
			Hashtable arg2 = iTween.Hash("scale", curScale, "time", duration/scale.Length, "delay",  4f+delay + duration/scale.Length * i, "easetype", iTween.EaseType.linear);
			iTween.ScaleTo(gameObject, arg2);
			i++;
		}
	}
	

}
