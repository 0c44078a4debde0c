using UnityEngine;

public class FollowYCoord : MonoBehaviour {
	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame moves 5% from 0.12 above the current y toward the target y, capped at
		// 68.00001: y 0 with target 10 gives 0.614.
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, Mathf.Lerp(gameObject.transform.position.y+0.12f ,Mathf.Min(68.00001f, target.transform.position.y), 0.05f) ,gameObject.transform.position.z);
	}
}
