/*
 * During active play, shows the pause button through the animator's visPause flag, hiding it while
 * the intro plays; once paused, won or lost, it hides the button, toggles the record panel and
 * fills in the stored record as a percentage or as stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseCanvas : CanvasController
{
    public Text recordValue;

    public Image star1;
    public Image star2;
    public Image star3;

    public int recordScore;
    // Use this for initialization

    void Start()
    {
        animator = GetComponent<Animator>();
        animator.SetBool("visPause", false);
    }

    public void pauseClick()
    {
        Debug.Log("pauseClick ...");
        if (!Scorekeeping.paused && !Scorekeeping.victory && !Scorekeeping.gameover)
        {
            Scorekeeping.pause();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (canvas.enabled && !Scorekeeping.paused && !Scorekeeping.victory && !Scorekeeping.gameover)
        {

            if (Scorekeeping.introPlaying)
            {
                animator.SetBool("visPause", false);
            }
            else
            {
                animator.SetBool("visPause", true);
            }
        }
        else
        {
            animator.SetBool("visPause", false);
            // The record panel stays hidden on a new record, during a restart, during the
            // countdown and on the complete screen.
            if (Scorekeeping.record || Scorekeeping.readyToRestart
                || Scorekeeping.countdown ||
                Scorekeeping.showingCompleteScreen)
            {
                animator.SetBool("visRekord", false);
            }
            else
            {
                animator.SetBool("visRekord", true);
            }

            recordScore = Scorekeeping.getRecordInt();

            

            star1.enabled = false;
            star2.enabled = false;
            star3.enabled = false;
            // Values up to 100 show as text, so 100 reads "100%"; above that the text is cleared
            // and one star lights at 200, two at 300 and three at 400, e.g. 250 lights only the
            // first.
            if (recordScore <= 100)
            {

                recordValue.text = recordScore.ToString() + "%";
            }
            else
            {
                recordValue.text = string.Empty;
                if (recordScore >= 200)
                {
                    star1.enabled = true;
                }
                if (recordScore >= 300)
                {
                    star2.enabled = true;
                }
                if (recordScore >= 400)
                {
                    star3.enabled = true;
                }
            }
        }
    }
}
