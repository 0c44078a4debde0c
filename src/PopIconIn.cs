/*
 * After 3.4 s, grows the object's x and y scale from 0 to 170 over 0.8 s. easeOutBack overshoots
 * 170 before settling.
 */
using UnityEngine;
using System.Collections;

public class PopIconIn : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		Hashtable args = iTween.Hash("from", 0, "to", 170, "time", 0.8f, "delay", 3.4f, "onupdate", "scaleUpdate", "easetype", iTween.EaseType.easeOutBack);
		iTween.ValueTo(gameObject, args );
	}
	
	
	
	void scaleUpdate(float newValue){
		gameObject.transform.localScale = new Vector3(newValue, newValue, 1);
	}
}
