using UnityEngine;

public class LevelSelectCoverupSMB : StateMachineBehaviour
{
	/// <summary>
	/// Loads the chosen level when the zoom state exits; does nothing if no menu controller is in
	/// the scene.
	/// </summary>
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		//When state zooming to level, this will exit and play the level!
		NewUIMenuController nmc = GameObject.FindObjectOfType<NewUIMenuController>();
		if(nmc != null) {
			nmc.loadLevelToLoad();		
		}
	}
}
