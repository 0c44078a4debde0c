/*
 * Menu character that jumps while the mouse or a touch is held on its side of the screen, playing
 * jump and run animations and landing back at its start height. Movement comes from the speed and
 * acceleration fields of its grid component base.
 */
using UnityEngine;

public class MenuTwin : FunGridComponent {

	public bool left = true;

	private float jumpSpeedY = 16.0f;
	private float initY;
	private bool jumping;
	private Animator anim;

	void Start () {
		initY = transform.position.y;
		anim = GetComponentInChildren<Animator> ();
	}
	
	void Update () {
		if (jumping) {
			// Once falling, gravity doubles from -1 to -2, so the fall is quicker than the rise.
			if (speed.y < 0.0f) {
				acceleration.y = -2.0f;
			}
			// Snaps back to the start height so any overshoot below it doesn't build up over
			// jumps.
			if (transform.position.y <= initY) {
				jumping = false;
				transform.position = new Vector3(transform.position.x, initY, transform.position.z);
				speed.y = 0;
				acceleration.y = 0;
				anim.Play ("run");
			} else if (speed.y < -3.0f) {
				anim.Play ("jumpDown"); 
			} else if (speed.y > 10.0f) {
				anim.Play ("jumpUp"); 
			}
		}

		if (Input.GetMouseButton(0)) {
			if ((Input.mousePosition.x < Screen.width * 0.5f && left) ||
			    (Input.mousePosition.x > Screen.width * 0.5f && !left))
				jump ();
		}
	}
	
	public void jump()
	{
		// Ignored mid-jump, so holding the button jumps again only after landing.
		if (!jumping) {
			anim.Play ("jumpUp"); 
			speed.y = jumpSpeedY;
			acceleration.y = -1;
			jumping = true;
		}
	}


}
