/*
 * Slides a record panel between x = -266 and x = 0: it eases in while paused outside the
 * countdown, after a victory or after a game over, and eases back out otherwise. While in, it
 * shows the stored record as a percentage up to 100 or as one to three stars at 200, 300 and 400,
 * and a localized new-achievement label when one was earned.
 */
using UnityEngine;
using UnityEngine.UI;
public class RecordCanvas : CanvasController
{

    public RectTransform record;
    
    public Text recordText;
    public Text recordValue;
    public Text newAchievementText;

    public Image star1;
    public Image star2;
    public Image star3;

    public int recordScore;
    // Use this for initialization

    void Start()
    {
        record.anchoredPosition = new Vector2(-266, record.anchoredPosition.y);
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
        // && binds tighter than ||, so the countdown only suppresses the paused case; victory and
        // game over show the panel regardless.
        if (canvas.enabled && (Scorekeeping.paused && !Scorekeeping.countdown ||
            Scorekeeping.victory || Scorekeeping.gameover))
        {

            // On a new record the panel is left where it is and its texts are not touched.
            if (Scorekeeping.record)
            {
            }
            else
            {
                // Moves half the remaining distance each frame: from -266 the panel goes to -133,
                // then -66.5, approaching 0.
                record.anchoredPosition += 0.5f * (new Vector2(0, record.anchoredPosition.y) - record.anchoredPosition);
                recordText.text = LocalizationManager.GetString("Record") + ":";


                recordScore = Scorekeeping.getRecordInt();

                star1.enabled = false;
                star2.enabled = false;
                star3.enabled = false;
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
            if (Scorekeeping.newAchievement)
            {
                newAchievementText.text = LocalizationManager.GetString("NewAchievement");
            }

        }
        else
        {
            record.anchoredPosition += 0.5f * (new Vector2(-266, record.anchoredPosition.y) - record.anchoredPosition);
        }
    }
}
