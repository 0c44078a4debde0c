/*
 * When the animator leaves this state, calls Scorekeeping's post-transition menu step.
 */
using UnityEngine;

public class GameMenuAnimOutToAnotherScene : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Scorekeeping.Instance.menuAfterTransition();
    }
}
