/*
 * When any collider enters this trigger, moves mainCamera to a fixed point over 5 s. In parallel,
 * 1.3 s after the trigger, it springs the camera's rotation to a fixed angle over 3 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuMoveCameraRight : MonoBehaviour {
	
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
		iTween.MoveTo(mainCamera, iTween.Hash("position", new Vector3(16.95f, 2.83f, -9.84f), "time", 5, "easetype", "easeInOutCubic"));
		yield return new WaitForSeconds(1.3f);
	}
	
	IEnumerator rotateCamera(){
		yield return new WaitForSeconds(1.3f);
		iTween.RotateTo(mainCamera, iTween.Hash("rotation", new Vector3(359.7001f, 1.510056f, 1.0f), "time", 3, "easetype", "spring"));
	}
}
