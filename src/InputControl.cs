/*
 * Turns screen touches into jumps for the two twins: a new touch on the right half jumps the twin
 * further right, a touch on the left half jumps the other one, and a tap in the top-left corner
 * outside the tutorial is ignored. While a finger stays down, each frame sends a held jump, and
 * lifting that finger ends the jump. Scorekeeping's tutorial instruction flags decide which side
 * may jump. Pause, game over and victory block every jump.
 */
using UnityEngine;

public class InputControl : MonoBehaviour {

	private NinjaTwin ninja1, ninja2;

	private int leftFingerId, rightFingerId;
	private bool leftIsDown, rightIsDown;

	private void Start () {
		NinjaTwin[] ninjas = GameObject.FindObjectsOfType<NinjaTwin> ();
		// Orders the twins by x so ninja1 is the one further right; the scene needs at least two
		// NinjaTwin objects or the indexing fails.
		if (ninjas[0].transform.position.x > ninjas [1].transform.position.x) {
			ninja1 = ninjas [0];						
			ninja2 = ninjas [1];
		}else{
			ninja1 = ninjas [1];						
			ninja2 = ninjas [0];
		}
	}

	private void Update () {
		touchUpdate();
	}

	private void touching(Vector2 pos){

		if (!Scorekeeping.paused && !Scorekeeping.gameover && !Scorekeeping.victory){

			if (pos.x > 0.5f * Screen.width) {

				// The first right-side tap clears the first instruction and reports it to
				// Scorekeeping.
				if(Scorekeeping.firstInstruction){
					Scorekeeping.firstInstruction = false;
					Scorekeeping.firstInstructionShown = true;
					Scorekeeping.rightTouchSpotPressed();
				}
				
				// While the second instruction is showing, only the left twin may jump.
				if(!Scorekeeping.secondInstruction)
					ninja1.jump (false, false, false);
			
			}else if(pos.x < 0.15f * Screen.width && pos.y > 0.85f * Screen.height && !Scorekeeping.tutorialLevel){
				// The top-left corner (left 15% of the width, top 15% of the height, since screen
				// y grows upward) holds the pause button, so taps there don't jump.
				Debug.Log("ikkje hopp på pauseknappen");
			} else {
				
				if(Scorekeeping.secondInstruction){
					Scorekeeping.secondInstruction = false;
					Scorekeeping.secondInstructionShown = true;
					Scorekeeping.leftTouchSpotPressed();
				}
				
				// While the first instruction is showing, only the right twin may jump.
				if(!Scorekeeping.firstInstruction)
					ninja2.jump (false, false, false);

			}
		}



	}

	private void touchUpdate() {
		foreach (Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Began)
			{
				touching (touch.position);

				if (touch.position.x < 0.5f * Screen.width) {
					// Stores the finger per side so its release can end the matching twin's jump.
					leftFingerId = touch.fingerId;
					leftIsDown = true;
				}else{
					rightFingerId = touch.fingerId;
					rightIsDown = true;
				}
			}
			else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				// A finger that ends releases the side whose stored id it matches and ends that
				// twin's jump.
				if(touch.fingerId == rightFingerId){
					rightIsDown = false;
					ninja1.jumpTapEnd();
				}
				if(touch.fingerId == leftFingerId) {
					leftIsDown = false;
					ninja2.jumpTapEnd();
				}
			}
		}


		if (!Scorekeeping.paused && !Scorekeeping.gameover && !Scorekeeping.victory) {

			// Held fingers send a jump with the first argument true every frame, gated by the same
			// instruction flags as taps.
			if (leftIsDown && !Scorekeeping.firstInstruction)
				ninja2.jump (true, false, false);


			if (rightIsDown && !Scorekeeping.secondInstruction)
				ninja1.jump (true, false, false);
		}
	}

	private void mouseUpdate() {
		// Mouse alternative to touches: calls touching with the cursor position on every frame the
		// button is held.
		if(Input.GetMouseButton(0)) 
		{
			touching (Input.mousePosition);	
		}
	}

	//destinert til PC
	private void keyboardUpdate()
	{
		// Arrow keys stand in for taps at 40% and 60% of the width; the break flags make a held
		// key fire once until it is released.
		if (Input.GetKey("left")){
			if(leftKeyBreak)
			{
				touching (new Vector2(0.4f * Screen.width, 10));
				leftKeyBreak = false;
			}
		}else if(Input.GetKeyUp("left") ){
			leftKeyBreak = true;
		}

		if (Input.GetKey("right")){
			if(rightKeyBreak)
			{
				touching(new Vector2(0.6f * Screen.width, 10));
				rightKeyBreak = false;
			}
		}else if(Input.GetKeyUp("right") ){
			rightKeyBreak = true;
		}
		// Space reloads through Scorekeeping with no delay.
		if(Input.GetKeyUp("space"))
			Scorekeeping.Instance.reload(0f);
	}

	private bool leftKeyBreak = true;
	private bool rightKeyBreak = true;
}
