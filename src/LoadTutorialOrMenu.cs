/*
 * Loads the scene named AudioScene as soon as this animator state is entered.
 */
using UnityEngine;

public class LoadTutorialOrMenu : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Application.LoadLevel("AudioScene");
    }
}
