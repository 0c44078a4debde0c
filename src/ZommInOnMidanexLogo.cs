/*
 * Moves this object's z from its current value to toZPosition over duration, using the easeType
 * name passed to iTween. It starts after the splash delay plus startDelay, which is 4 + 1.3 = 5.3
 * s by default.
 */
using UnityEngine;
using System.Collections;

public class ZommInOnMidanexLogo : MonoBehaviour {

	public float toZPosition = 13f;
	public float startDelay = 1.3f;
	public float duration = 9f;
	public string easeType = "easeInOutQuad";

	void Start() {
		Hashtable ht = iTween.Hash("from", gameObject.transform.position.z, "to", toZPosition, "time", duration,"delay", SplashAnimManager.START_DELAY + startDelay, "onupdate", "zoomUpdate", "easetype", easeType);

		iTween.ValueTo(gameObject, ht);
	}

	void zoomUpdate(float newValue) {
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, newValue);
	}


}
