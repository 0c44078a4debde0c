/*
 * Mirrors Scorekeeping's percent and star count into the score text and into the percent, record
 * and three star animators every frame; debugDontUseScorekeepingValues keeps the inspector values
 * for the text and stars instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCanvas : CanvasController
{
    public Text scoreText;
    public int scoreValue;
    public int starValue;
    public bool debugDontUseScorekeepingValues;

    public Animator percent;
    public Animator newRecord;

    public Animator star1;
    public Animator star2;
    public Animator star3;

    protected override void onShowingCanvas()
    {
        // Enables the canvas directly when it is to be shown.
        canvas.enabled = true;
    }

    void Update()
    {
        if (!debugDontUseScorekeepingValues)
        {
            scoreValue = Mathf.RoundToInt(Scorekeeping.percent);
            starValue = Scorekeeping.stars;
        }
        scoreText.text = scoreValue.ToString() + "%";

        if (canvas.enabled)
        {

            // During a restart or on the complete screen, the percent animator is driven back to
            // zero score, no stars and the dead state, and the new-record flag is cleared.
            if (Scorekeeping.readyToRestart ||
                Scorekeeping.showingCompleteScreen)
            {
                percent.SetInteger("score", 0);
                newRecord.SetBool("NewRecord", false);
                percent.SetInteger("stars", 0);
                percent.SetBool("dead", true);
            }
            else
            {
                percent.SetInteger("score", scoreValue);
                percent.SetBool("dead", Scorekeeping.gameover);
                percent.SetInteger("stars", Scorekeeping.stars);
                percent.SetBool("victory", Scorekeeping.victory);
                
                // Star n lights only when starValue is at least n and the round did not end in a
                // game over.
                if (starValue >= 1)
                {
                    star1.SetBool("star", !Scorekeeping.gameover);
                }
                else
                {
                    star1.SetBool("star", false);
                }
                if (starValue >= 2)
                {
                    star2.SetBool("star", !Scorekeeping.gameover);
                }
                else
                {
                    star2.SetBool("star", false);
                }

                if (starValue >= 3)
                {
                    star3.SetBool("star", !Scorekeeping.gameover);
                }
                else
                {
                    star3.SetBool("star", false);
                }

            }
        }
        // Runs even while the canvas is disabled; 87.6% with 2 stars gives 88 + 2 = 90.
        newRecord.SetInteger("Score", Mathf.RoundToInt(Scorekeeping.percent) + Scorekeeping.stars);
    }
}
