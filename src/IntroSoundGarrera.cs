/*
 * Plays the introstart clip through AudioController whenever this animator state is entered.
 */
using UnityEngine;

public class IntroSoundGarrera : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		AudioController.Play("introstart");
	}

}
