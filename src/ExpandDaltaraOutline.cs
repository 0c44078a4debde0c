/*
 * After a 6.9 s delay, tweens the BuildCircleMesh on the same object over 2 s. Its start angle
 * runs from 0 to 89.02 through startUpdate, and its end angle from 0 to 360 through endUpdate.
 */
using UnityEngine;
using System.Collections;

public class ExpandDaltaraOutline : MonoBehaviour {

	BuildCircleMesh circle;
	// Use this for initialization
	void Start () {
		circle = gameObject.GetComponent<BuildCircleMesh>();
		Hashtable arg = iTween.Hash("from", 0f, "to", 89.02f, "time", 2f, "delay", 6.9f, "onupdate", "startUpdate", "easetype", iTween.EaseType.easeInOutQuint);
		iTween.ValueTo(gameObject, arg );

		Hashtable arg2 = iTween.Hash("from", 0f, "to", 360f, "time", 2f, "delay", 6.9f, "onupdate", "endUpdate", "easetype", iTween.EaseType.easeInOutQuint);
		iTween.ValueTo(gameObject, arg2 );
	}
	
	void startUpdate(float newValue){

		circle.startAngle = newValue;
	
	}

	void endUpdate(float newValue){
		
		circle.endAngle = newValue;
		
	}
}
