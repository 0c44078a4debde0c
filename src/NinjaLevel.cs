/*
 * Sets up and runs a level where two ninjas travel along the x axis from startX to endX. Start
 * counts restarts, resets the physics step and time scale, orders the two NinjaTwin objects by x,
 * and places the record marker at the stored record percent. Each frame, Update turns ninja1's x
 * into a percent of the course, reports it to Scorekeeping, and ends the level for both ninjas at
 * the finish.
 */
using UnityEngine;

/**
 * Inits and runs the level
 */

public class NinjaLevel : MonoBehaviour {
	public float startX;
	public float endX;
	private NinjaTwin ninja1;
	private NinjaTwin ninja2;
	private FunCam funCam;
	private GameObject rekordIndikator;
	public bool tutorialLevel;
	public static int restarts = 0;
	public static Vector3 lastCam;

	Color[] c;
	private float colorPos = 0;

	float defaultDeltaTime = 1 / 30f;
	float defaultTimeScale = 1;

	void Awake() {
	}
	// Use this for initialization
	void Start () {
		restarts++;

		Time.fixedDeltaTime = defaultDeltaTime;
		Time.timeScale = defaultTimeScale;

		NinjaTwin[] ninjas = FindObjectsOfType<NinjaTwin>();
		// ninja1 is whichever ninja starts further right, and all progress is measured from it; at
		// least two NinjaTwin objects must exist or the indexing throws.
		if (ninjas[0].transform.position.x > ninjas[1].transform.position.x) {
			ninja1 = ninjas[0];
			ninja2 = ninjas[1];
		} else {
			ninja1 = ninjas[1];
			ninja2 = ninjas[0];
		}

		Scorekeeping.tutorialLevel = tutorialLevel;

		funCam = FindObjectOfType<FunCam>();

		if (tutorialLevel) {
			SoundManager.PlayTutorialMusic();
		}

		rekordIndikator = GameObject.Find ("RecordIndicator");

		if (rekordIndikator != null && tutorialLevel == false) {
			int rekord  = Scorekeeping.getRecordInt ();			// in percent
			// For example, with startX 0, endX 1000 and a record of 40, xPos is 400.
			float xPos = startX + Mathf.Min (100, rekord) * (endX - startX) / 100;
			if (rekord <= 0 || rekord >= 100) {
				xPos = -10000;		// move it off-screen
			}
			rekordIndikator.transform.position = new Vector3 (xPos, rekordIndikator.transform.position.y, rekordIndikator.transform.position.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (this.tutorialLevel) {
			if (ninja1 != null && ninja2 != null && ninja1.initialized) {
				// Progress is clamped to 0..100; standing halfway between startX and endX gives
				// 50.
				float playerPercent = Mathf.Min (100, Mathf.Max (0, 100 * (ninja1.transform.position.x - startX) / (endX - startX)));

				// The tutorial counts as won with a full score once progress is between 90 and 95
				// percent, before the finish is reached.
				if (playerPercent > 90 && playerPercent < 95) {
					Scorekeeping.victory = true;
					Scorekeeping.setPercent(100);
				}

				if (playerPercent >= 100 && !ninja1.levelIsCompleted && !ninja2.levelIsCompleted && !ninja1.dead && !ninja2.dead) {
					ninja2.levelCompleted();
					ninja1.levelCompleted();
				}
			}
		} else {
			if (!ninja1.dead && !ninja2.dead) {
				float percentage = Mathf.Min (100, Mathf.Max (0, 100 * (ninja1.transform.position.x - startX) / (endX - startX)));
				Scorekeeping.setPercent (percentage);


				if ((int)Mathf.Round (percentage) > Scorekeeping.getRecordInt()) {
					GameObject rekordIndikator = GameObject.Find ("RecordIndicator");
					if (rekordIndikator != null) {
						int rekord  = Scorekeeping.getRecordInt ();
						RecordIndicator ri = rekordIndikator.GetComponent<RecordIndicator> ();
						if (ri != null) {
							ri.recordTaken ();
						}
					}
				}
			}

			// The level ends once ninja2 is more than 400 units past endX.
			if (ninja2.transform.position.x > endX + 400) {
				ninja2.levelCompleted();
				ninja1.levelCompleted();
			}
		}
									
		// lastCam is static, so the camera position stored here is kept across scene loads.
		if (ninja1.intropause == false) {
			lastCam = funCam.transform.position;

			if (tutorialLevel) {
				funCam.maxSpeed = 30;
			}
        }
	}

	/// <summary>
	/// Draws the start line in white and the end line in red in the editor.
	/// </summary>
	void OnDrawGizmos() {
		Gizmos.color = Color.white;
		Gizmos.DrawLine (new Vector3 (startX, -300, 0), new Vector3 (startX, 300, 0));
		Gizmos.color = Color.red;
		Gizmos.DrawLine (new Vector3 (endX, -300, 0), new Vector3 (endX, 300, 0));
	}
}
