/*
 * An animator state hook that triggers Scorekeeping's reload when its state is entered.
 */
using UnityEngine;

public class ReloadScene : StateMachineBehaviour {

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Scorekeeping.Instance.reloadAfterTransition();
	}
}
