/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class ParticleSortLayer : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
