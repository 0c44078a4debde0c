/*
 * Calls LoadMenu.LoadMainMenu whenever an Animator enters the state this behaviour is attached to.
 */
using UnityEngine;

public class AudioSceneFadeIn : StateMachineBehaviour {

	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		LoadMenu.LoadMainMenu ();
	}

}
