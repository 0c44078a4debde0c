/*
 * On any trigger entry, starts two coroutines side by side that drive mainCamera through a
 * scripted path: three chained moves and four chained rotations. Each step starts after a wait
 * close to the previous tween's length.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuMoveCamraLeft : MonoBehaviour {

	public GameObject mainCamera;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		StartCoroutine(moveCamera());
		StartCoroutine(rotateCamera());
	}
	
	
	
	IEnumerator moveCamera(){
		iTween.MoveTo(mainCamera, iTween.Hash("position", new Vector3(15.8f, 2.47f, -5.5f), "time", 1.3, "easetype", "linear"));
		yield return new WaitForSeconds(1.3f);
		iTween.MoveTo(mainCamera, iTween.Hash("position", new Vector3(17.3f+9.75f, 0.9f, -4.9f), "time", 3.5, "easetype", "easeInOutCubic"));
		// Waits 3.2 s, so the final move starts 0.3 s before the 3.5 s tween above finishes.
		yield return new WaitForSeconds(3.2f);
		iTween.MoveTo(mainCamera, iTween.Hash("position", new Vector3(17.3f+9.75f, -1f, 0), "time", 3, "easetype", "easeInOutCubic"));
	}
	
	IEnumerator rotateCamera(){
		iTween.RotateFrom(mainCamera, iTween.Hash("rotation", new Vector3(359.7001f, 1.510056f, 1.0f), "time", 0.0, "delay", 0));
		iTween.RotateTo(mainCamera, iTween.Hash("rotation", new Vector3(359.7001f, -7.13f, 1.0f), "time", 1.3, "delay", 0, "easetype", "linear"));
		// This wait matches the first move's 1.3 s, so the first rotation and the first move end
		// together.
		yield return new WaitForSeconds(1.3f);
		iTween.RotateTo(mainCamera, iTween.Hash("rotation", new Vector3(359.7001f, 2f, 1.0f), "time", 1.9, "easetype", "easeOutCubic"));
		yield return new WaitForSeconds(1.9f);
		iTween.RotateTo(mainCamera, iTween.Hash("rotation", new Vector3(359.7001f, -3f, 1.0f), "time", 1.1, "easetype", "easeInCubic"));
		yield return new WaitForSeconds(1.1f);
		// An x of 370 is the same angle as 10 degrees but lies just above the earlier 359.7.
		iTween.RotateTo(mainCamera, iTween.Hash("rotation", new Vector3(370f, 10f, 1.0f), "time", 1.5, "easetype", "easeInCubic"));
	}
}
