using UnityEngine;

/// <summary>
/// Turns off bloom and three groups of objects, one stage at a time, while the frame rate stays
/// low.
/// </summary>
public class FramerateSuperHero : MonoBehaviour {

	//	This idea:  When framerate falls too low, start disabling features to improve it.
	//	(Want to have a good framerate always, so it's hard to trust last-minute approaches.)
	
	private float lastUpdateTime;
	private float timeSinceLastUpdateTime;
	public int FPSlimit = 28;
	private int fps;

	private int deactivateLevel = 0;
	private int alertsOnLevel = 0;
	private int updateCount = 0;

	public bool showFPS = false;

	public GameObject[] deactivate1;
	public GameObject[] deactivate2;
	public GameObject[] deactivate3;

	// Use this for initialization
	void Start () {
		lastUpdateTime = Time.realtimeSinceStartup;
	}
	
	void OnGUI () {
		if (showFPS) {
			GUI.Label(new Rect(0,0,100,100), fps.ToString() + "(L" + deactivateLevel.ToString() + ")");
		}
	}
	void Update(){
		updateCount++;

		timeSinceLastUpdateTime = Time.realtimeSinceStartup - lastUpdateTime;
		fps = (int)(1f/timeSinceLastUpdateTime);
		lastUpdateTime = Time.realtimeSinceStartup;

		// The first 5 frames after start or after each stage are not counted, letting the rate
		// settle.
		if ((updateCount > 5 && fps < FPSlimit)) {
			// Alerts are never reset by good frames, so slow frames spread over time still add up.
			alertsOnLevel++;
		}

		if (deactivateLevel == 0) {
			// Six alerts move to the next stage; after stage 3 nothing more is turned off.
			if (alertsOnLevel > 5) {
				//	Deactivate bloom.
				alertsOnLevel = 0;
				Camera camera = FindObjectOfType(typeof(Camera)) as Camera;
				if (camera != null) {
					FastBloom fastbloom = camera.gameObject.GetComponent<FastBloom>();
					if (fastbloom != null) {
						Debug.Log("FastBloom disabled");
						fastbloom.enabled = false;
					} else {
						Debug.Log("No FastBloom");
					}
				} else {
					Debug.Log("No camera");
				}
				deactivateLevel++;
				updateCount = 0;

				for (int i=0; i<deactivate1.Length; i++) {
					deactivate1[i].SetActive(false);
				}
			}
		} else if (deactivateLevel == 1) {
			if (alertsOnLevel > 5) {
				alertsOnLevel = 0;
				deactivateLevel++;
				updateCount = 0;
				for (int i=0; i<deactivate2.Length; i++) {
					deactivate2[i].SetActive(false);
				}
			}
		} else if (deactivateLevel == 2) {
			if (alertsOnLevel > 5) {
				alertsOnLevel = 0;
				deactivateLevel++;
				updateCount = 0;
				for (int i=0; i<deactivate3.Length; i++) {
					deactivate3[i].SetActive(false);
				}
			}
		}
	}
}
