/*
 * Base controller for the level-select screen. A tapped level either loads its scene with a
 * circular fade or, if locked, opens the curtain's locked notice, and achievement taps follow the
 * same rule. SetTitle changes the title text with a short fade out and fade in. Subclasses
 * override Start and BackPressed.
 */
using UnityEngine;

/* story so far...
 *  1) start on level select
 *  2) get touch (mouse up)
 *  3) select a level
 *  4) transition from level select to game scene
 *  5) info is saved through menu so that what level is selected gets passed to game scene
 * 
 * */

public class UILevelSelectController : MonoBehaviour
{
    public UILabel titleLabel;

    // DEBUG ONLY
    private bool allowPlayingLockedLevels = false;

    #region MonoBehaviour Methods

    public virtual void Start ()
    {
    }

    #endregion

    #region EventHandlers

    public virtual void BackPressed()
    {
        // Loads the main menu scene asynchronously by name.
        Application.LoadLevelAsync("GUI_MainMenu");
    }

    public void LevelTapped(Level level)
    {
        // Locked levels go through only when allowPlayingLockedLevels is set; otherwise the
        // curtain shows the locked notice.
        if (!level.locked || allowPlayingLockedLevels)
        {
            UITransitionController.FadeOutAndLoadScene(level.levelScene, UITransitionController.TransitionType.CircularFade);
        }
        else
        {
            UICurtainController.Instance.ShowLocked(level);
        }
    }

    public void LevelAchievementsTapped(Level level)
    {
        ShowLevelAchievements(level);
    }

    private void ShowLevelAchievements(Level level)
    {
        if (!level.locked || allowPlayingLockedLevels)
        {
            UICurtainController.Instance.ShowLevelAchievements(level);
        }
        else
        {
            UICurtainController.Instance.ShowLocked(level);
        }
    }

    #endregion

    #region Public Methods

    public void SetTitle(string title) {
        StartCoroutine(AnimateTextChange(titleLabel, title));
    }

    #endregion

    #region Private Methods

    private System.Collections.IEnumerator AnimateTextChange(UILabel label, string newTitle) {
		// Each fade runs from time 0 while time is at most 0.15 s, so at 60 fps each half takes
		// about 10 frames.
		yield return new WaitForEndOfFrame();
		float time=0f;
		while(time <= 0.15f) {
			float lerp = Mathf.InverseLerp(0f, 0.15f, time);
			label.alpha =  Mathf.Lerp(1f, 0f, lerp);
			yield return null; 
			time += Time.deltaTime;
		}

		time=0f;
		// The text changes only once the label is fully faded out.
		titleLabel.text =  newTitle;
		while(time <= 0.15f) {
			float lerp = Mathf.InverseLerp(0f, 0.15f, time);
			label.alpha =  Mathf.Lerp(0f, 1f, lerp);
			yield return null; 
			time += Time.deltaTime;
		}
		// Forced to 1 because the last loop step can end with alpha just short of full.
		titleLabel.alpha = 1.0f;
	}
    #endregion
}
