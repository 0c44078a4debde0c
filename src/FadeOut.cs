using UnityEngine;
using System.Collections;

public class FadeOut : MonoBehaviour {
	public float fromValue = 1f;
	public float toValue;
	public float duration = 1.5f;
	public float startDelay = 0f;
	// Use this for initialization
	void Start () {
		// A zero-time FadeTo snaps alpha to fromValue, and the next call then fades linearly to
		// toValue, which defaults to 0.
		iTween.FadeTo(gameObject, fromValue, 0);
		Hashtable arg = iTween.Hash("alpha", toValue, "time", duration, "delay", startDelay, "easetype", iTween.EaseType.linear);
		iTween.FadeTo(gameObject, arg );
	}
}
