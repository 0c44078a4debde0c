/*
 * When the animator leaves this state, it logs, plays a gong and returns to the main menu.
 */
using UnityEngine;

public class TutorialWhiteoutSMB : StateMachineBehaviour {

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Debug.Log("Whiteout finitos");
        SoundManager.PlayGong();
        LoadMenu.BackToMainMenu();
    }

}
