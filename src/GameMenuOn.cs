using UnityEngine;

public class GameMenuOn : StateMachineBehaviour
{

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The menu starts accepting clicks halfway through this state's animation.
        if (stateInfo.normalizedTime > 0.5f)
        {
            // A GameMenuCanvas must exist once this point is reached, or this throws.
            GameMenuCanvas gameCanvas = GameObject.FindObjectOfType<GameMenuCanvas>();
            // clickready doubles as a once-only flag, so the sound plays on the first frame past
            // halfway, not on every update.
            if (!gameCanvas.clickready)
            {
                gameCanvas.clickready = true;
                if (Scorekeeping.newAchievement)
                {
                    SoundManager.PlaySound(SoundManager.SoundType.Star3);
                }
            }
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

}
