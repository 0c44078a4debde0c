/*
 * Drives tutorial hints from Scorekeeping's state. Start picks one of four opening messages by
 * tutorialCount modulo 4, then increments the count, so each new start shows the next message in
 * turn. Every frame, Update hides both thumb animators and then shows at most one instruction.
 * Progress above 95 percent overrides the instructions, and at 100 it starts the fade-out.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialCanvas : MonoBehaviour {
	public Animator leftThumb;
	public Animator rightThumb;	
	public Text tutorialText;
	public Animator fadeanim;

    void Start() {
	    // Example: a count of 5 gives 5 % 4 = 1, which selects TryAgain.
	    if(Scorekeeping.tutorialCount % 4 == 0) tutorialText.text = LocalizationManager.GetString("DontCrash");
	    else if(Scorekeeping.tutorialCount % 4 == 1) tutorialText.text = LocalizationManager.GetString("TryAgain");
	    else if(Scorekeeping.tutorialCount % 4 == 2) tutorialText.text = LocalizationManager.GetString("YouCanDoIt");
	    else tutorialText.text = LocalizationManager.GetString("TapToJump");
	    
	    Scorekeeping.tutorialCount++;
    }
    
	// Update is called once per frame
	void Update () {
		rightThumb.SetBool("show", false);
		leftThumb.SetBool("show", false);
		
		if(Scorekeeping.percent > 95) {
		    tutorialText.text = LocalizationManager.GetString("YouGotIt");
		    if(Scorekeeping.percent >= 100) {
                fadeanim.SetBool("fadeout", true);
            }
		}
		else if(Scorekeeping.firstInstruction) {
			rightThumb.SetBool("show", true);
			tutorialText.text = LocalizationManager.GetString("TapRight");
		} else if(Scorekeeping.secondInstruction) {
			leftThumb.SetBool("show", true);
			tutorialText.text = LocalizationManager.GetString("TapLeft");
		} else if(Scorekeeping.firstInstructionShown || Scorekeeping.secondInstructionShown) {
		    tutorialText.text = "";
		}
	}
}
