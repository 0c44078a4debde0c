/*
 * After a 6.9 s delay, adds a -360 degree turn about z to the object over 2 s.
 */
using UnityEngine;
using System.Collections;

public class RotateProtons : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Hashtable addRotateItem = iTween.Hash ("amount", new Vector3 (0, 0, -360), "time", 2f, "delay", 6.9f, "easetype", iTween.EaseType.easeInOutQuint);
		iTween.RotateAdd (gameObject, addRotateItem);
	}
}
