/*
 * After 1.5 s, moves the object to TARGET_Y_COORD over 3.5 s, keeping x and z. When that tween
 * completes, it enables the FollowYCoord component on the same object.
 */
using UnityEngine;
using System.Collections;

public class MoveCameraAndEnableFollow : MonoBehaviour {

	const float TARGET_Y_COORD = 2.881887f;
	// Use this for initialization
	void Start () {
		Hashtable arg = iTween.Hash("position", new Vector3(gameObject.transform.position.x, TARGET_Y_COORD, gameObject.transform.position.z), "time", 3.5f, "delay", 1.5f, "oncomplete", "completeCallback", "easetype", iTween.EaseType.easeInOutQuint);
		iTween.MoveTo(gameObject, arg);

	}

	void completeCallback(){
		// Needs a FollowYCoord on this object; otherwise GetComponent yields null and this line
		// throws.
		gameObject.GetComponent<FollowYCoord>().enabled = true;
	}


}
