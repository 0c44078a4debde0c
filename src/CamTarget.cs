/*
 * Moves an invisible target that FunCam follows, placing it midway between the two NinjaTwin
 * players, or on the leading one when they are far apart. Start reads the intro flags from
 * Scorekeeping and sets up FunCam. During the intro, Update eases the target from the camera's
 * starting position toward the players; when the timer passes its threshold, tellFunCamIntroIsDone
 * restores the game clamps and speed and unpauses the players, and skipIntro makes that timer run
 * faster. FixedUpdate gathers and decays screenshake from both ninjas and pulls the camera back
 * along z when their heights differ.
 */
using UnityEngine;
using System;

public class CamTarget : MonoBehaviour {

	private NinjaTwin ninja1;
	private NinjaTwin ninja2;

	public Vector2 offset;
	public static bool showIntro = true;
	public bool intro = true;
	public bool skippingIntro = false;
	public bool isTutorial = false;

	public float screenshake = 0f;

	private float zBase = -1200f;
	private float introStartZ = -1200f;
	private float noIntroStartZ = -1200f;

	public float introZoomSpeed = 20f;
	public float skipIntroZoomSpeed = 100f;

	public Vector3 nextPos;
	public float maxDeltaX = 1000f;
	public float maxDeltaY = 1000f;

	private Vector3 introStartPos;
	public float introSpeed = 100f;
	public float gameSpeed = 200f;
	public float skipSpeed = 300f;
	public string state = "intro";

	private float introTime;

	private FunCam funCam;

	// Use this for initialization
	void Start () {
		funCam = FindObjectOfType(typeof(FunCam)) as FunCam;

		if (isTutorial) {
			CamTarget.showIntro = false;
			Scorekeeping.startWithIntro = false;
			intro = false;
			Scorekeeping.introPlaying = showIntro;
			state = "noIntro";
		} else {
			CamTarget.showIntro = Scorekeeping.startWithIntro;
			Scorekeeping.startWithIntro = false;
			intro = CamTarget.showIntro;
			Scorekeeping.introPlaying = showIntro;
			if (intro) {state = "intro";}
			else {state = "noIntro";}
		}

		NinjaTwin[] ninjas = FindObjectsOfType(typeof(NinjaTwin)) as NinjaTwin[];
		// Needs at least two NinjaTwin objects in the scene; after this ninja1 is the one further
		// right.
		if (ninjas[0].transform.position.x > ninjas[1].transform.position.x) {
			ninja1 = ninjas[0];
			ninja2 = ninjas[1];
		} else {
			ninja1 = ninjas[1];
			ninja2 = ninjas[0];
		}

		ninja1.intropause = intro;
		ninja2.intropause = intro;

		if (intro) {
			funCam.followCamTarget = true;
			funCam.maxSpeed = introSpeed;
			funCam.clampRight = false;
			funCam.clampTop = false;
			introStartPos = new Vector3(0,0,0) + funCam.transform.position;
			transform.position = new Vector3(0,0,0) + introStartPos;
			//	Start counter.
			introTime = 0;
		} else {
			// A non-zero saved camera position is restored directly, so the camera starts where it
			// was rather than sliding in.
			if (NinjaLevel.lastCam != Vector3.zero) {
				funCam.transform.position = new Vector3(0,0,0) + NinjaLevel.lastCam;
				transform.position = new Vector3(0,0,0) + funCam.transform.position;
				funCam.pos = new Vector2(NinjaLevel.lastCam.x, NinjaLevel.lastCam.y);
				funCam.pos3D = new Vector3(0,0,0) + NinjaLevel.lastCam;
				//	Hide Level Start Cloud.
				if (isTutorial) {
					GameObject levelstartcloud = GameObject.Find("linewrap");
					Animator anim = levelstartcloud.GetComponentInChildren<Animator>();
					anim.SetBool("firstTime", false);
				} else {
					GameObject whiteblink = GameObject.Find("whiteblink");
					if (whiteblink != null) {
						whiteblink.SetActive(false);
					}
				}
			}
			// Setting 20 puts timeFactor at 3, so the intro lerp in Update never runs, and the
			// shake gate in FixedUpdate is already open.
			introTime = 20f;
		}

	}

	public void skipIntro() {
		if (intro) {
			state = "skipIntro";
			ninja1.intropause = false;
			ninja2.intropause = false;
			showIntro = false;
			Scorekeeping.introPlaying = false;
			funCam.maxSpeed = skipSpeed;
			funCam.followCamTarget = true;
			skippingIntro = true;
		}
	}

	private void tellFunCamIntroIsDone() {
		funCam.followCamTarget = true;
		funCam.clampRight = !Scorekeeping.currentLevel.endless;
		funCam.clampTop = true;
		funCam.clampBottom = true;
		funCam.maxSpeed = gameSpeed;

		transform.position = funCam.transform.position;

		zBase = noIntroStartZ;
		showIntro = false;
		skippingIntro = false;
	}

	void FixedUpdate () {

		screenshake += (ninja1.screenshake + ninja2.screenshake);
		ninja1.screenshake = 0;
		ninja2.screenshake = 0;
		screenshake *= 0.9f;
		// Shake shrinks by 10% each physics step and is cut to zero below 0.5. It is held at zero
		// until introTime reaches 20, so there is none during an intro.
		if (screenshake < 0.5 || introTime < 20f) {
			screenshake = 0f;
		}

		if (!skippingIntro) {
			if (!intro) {
				zBase = -1200f;

				if (!ninja1.dead && !ninja2.dead) {
					// Heights below 90 count as 90. For example, at y 90 and 400 the gap is 310,
					// which exceeds 200 by 110, so zBase becomes -1200 - 0.8*110 = -1288 and the
					// camera pulls back.
					if (Mathf.Abs(Mathf.Max(ninja1.transform.position.y, 90) - Mathf.Max(ninja2.transform.position.y, 90)) > 200) {
						zBase = -1200f - .8f * (Mathf.Abs(Mathf.Max(ninja1.transform.position.y, 90) - Mathf.Max(ninja2.transform.position.y, 90)) - 200);
					}
				}
			}
		}

		funCam.calculateFrustum();
	}

	void Update () {

		// A product of two sines gives a slow, irregular drift of up to 10 units in depth.
		float zTremble = 10f * Mathf.Sin(1f * Time.time) * Mathf.Sin(0.6f * Time.time);
		float nextZ = zBase + zTremble;

		if (ninja1.dead || ninja2.dead) {
			offset.x *= 0.95f;
		}
		
		// When the gap is too wide the target follows the rightmost (or, further down, the
		// highest) ninja. Only the averaging branch advances introTime, so the intro timer stops
		// while the players are far apart.
		if (Mathf.Abs(ninja1.transform.position.x - ninja2.transform.position.x) > maxDeltaX) {
			if (ninja1.transform.position.x > ninja2.transform.position.x) {
				nextPos = new Vector3(ninja1.transform.position.x + offset.x, ninja1.transform.position.y + offset.y, nextZ);
			} else {
				nextPos = new Vector3(ninja2.transform.position.x + offset.x, ninja2.transform.position.y + offset.y, nextZ);
			}
		}
		else if (Mathf.Abs(ninja1.transform.position.y - ninja2.transform.position.y) > maxDeltaY) {
			if (ninja1.transform.position.y > ninja2.transform.position.y) {
				nextPos = new Vector3(ninja1.transform.position.x + offset.x, ninja1.transform.position.y + offset.y, nextZ);
			} else {
				nextPos = new Vector3(ninja2.transform.position.x + offset.x, ninja2.transform.position.y + offset.y, nextZ);
			}
		}
		else {
			nextPos = new Vector3((ninja1.transform.position.x + ninja2.transform.position.x)/2f + offset.x, (ninja1.transform.position.y + ninja2.transform.position.y)/2f + offset.y, nextZ);
			// While skipping, the timer advances 31 times as fast.
			introTime += Time.deltaTime;
			if (skippingIntro) {
				introTime += Time.deltaTime*30;
			}
			float timeFactor = introTime * 0.15f;
			// timeFactor passes 0.9 once introTime exceeds 6 seconds, which ends the intro.
			if (intro && timeFactor > .9f) {
				tellFunCamIntroIsDone();
				zBase = noIntroStartZ;
				intro = false;
				//	Play the player again...
				ninja1.intropause = false;
				ninja2.intropause = false;
				Scorekeeping.introPlaying = false;
			}
			if (timeFactor < 1.0f) {
				// The squared factor eases in. The lerp stops at timeFactor 1, at about 6.67
				// seconds of intro time.
				nextPos = Vector3.Lerp(introStartPos, nextPos, (timeFactor*timeFactor));
			}
		}

		if (ninja1.dead || ninja2.dead) {
			// After a death, a smooth sway replaces the random shake.
			nextPos.x += 5f * Mathf.Sin(0.7f * Time.time);
			nextPos.y += 11f * Mathf.Sin(0.8f * Time.time);
		} else {
			nextPos.x += UnityEngine.Random.Range(-screenshake, screenshake);
			nextPos.y += UnityEngine.Random.Range(-screenshake, screenshake);
		}

		transform.position = nextPos;
	}
}
