/*
 * Shows a 3-2-1-Go countdown whenever Scorekeeping.countdown is raised, then clears the text and
 * calls Scorekeeping.resume.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownCanvas : CanvasController
{
    public Text countDownText;
    private float countDownInSeconds;
    private const float preWait = 0.3f;
    private const float timePer = 0.5f;
    private const float steps = 4;
    bool done = true;
    public void startCountDown()
    {
        // 4 × 0.5 + 0.3 gives 2.3 s: 0.3 s blank, then "3" from 2.0, "2" from 1.5, "1" from 1.0
        // and "Go" from 0.5 down to 0.
        countDownInSeconds = steps * timePer + preWait;
        done = false;
    }
    void Update()
    {
        // Once done, a new countdown starts on any frame where Scorekeeping.countdown is still
        // true.
        if (done && Scorekeeping.countdown)
            startCountDown();

        if (!done)
        {
            countDownInSeconds -= Time.deltaTime;
            // The comparisons are strict, so a frame landing exactly on a boundary leaves the
            // previous text in place.
            if (countDownInSeconds < steps * timePer && countDownInSeconds > (steps - 1) * timePer)
            {
                countDownText.text = "3";
            }
            else if (countDownInSeconds < (steps - 1) * timePer && countDownInSeconds > (steps - 2) * timePer)
            {
                countDownText.text = "2";
            }
            else if (countDownInSeconds < (steps - 2) * timePer && countDownInSeconds > (steps - 3) * timePer)
            {
                countDownText.text = "1";
            }
            else if (countDownInSeconds < (steps - 3) * timePer && countDownInSeconds > 0)
            {
                countDownText.text = LocalizationManager.GetString("Go");
            }
            else if (countDownInSeconds <= 0)
            {
                countDownText.text = string.Empty;
                Scorekeeping.resume();
                done = true;
            }
        }
        else
        {
            countDownText.text = string.Empty;
        }
    }
}
