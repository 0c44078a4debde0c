/*
 * Sword-and-scabbard version of the level marker. SetLevel fills the labels, stars, achievement
 * markers and sprites for a Level in the same order as the flag view, then works out how far the
 * sword is drawn from its scabbard. Start plays both position tweens forward, while SetLevel
 * rewrites only the sword tween's target. Taps are passed to the scene's WorldView with the stored
 * level.
 */
using UnityEngine;

public class LevelSword : MonoBehaviour
{
    public GameObject starsContainer;
    public UILabel levelNumberLabel;
    public UILabel levelProgressLabel;
    public UILabel unlockLabel;
    public UISprite star1;
    public UISprite star2;
    public UISprite star3;
    public UISprite achievement1;
    public UISprite achievement2;
    public UISprite achievement3;
    public UISprite achievementsContainer;

    public UISprite katanaSprite;
    public UISprite scabbardSprite;
    public UISprite button;

	/// <summary>
	/// Its from position is the sheathed pose, and SetSwordScabbardClearance recomputes its to
	/// position for each level.
	/// </summary>
	public TweenPosition swordPositionTween;
	public TweenPosition scabbardPositionTween;

    public enum LevelType { Locked, Playing, Victory };
    LevelType type;

    public Level level;

    #region EventHandlers
    public void OnFlagTapped()
    {
        if (level != null)
            FindObjectOfType<WorldView>().LevelTapped(level);
    }

    public void OnSubFlagTapped()
    {
        if (level != null)
            FindObjectOfType<WorldView>().LevelAchievementsTapped(level);
    }
    #endregion

	private void Start() {
		swordPositionTween.PlayForward();
		scabbardPositionTween.PlayForward();
	}

	public void SetLevel(Level level)
    {
        this.level = level;

        SetLevelNumberText(level.levelNumber);

        if (level.locked)
        {
            SetLevelType(LevelType.Locked);
            SetLevelProgress(0);
            SetNumberOfStars(0);
            SetAchievements(new bool[] { false, false, false });
        }
        else
        {
            if (level.record >= 100)
                SetLevelType(LevelType.Victory);
            else
                SetLevelType(LevelType.Playing);

            SetAchievements(level.savedAchievements);
            SetNumberOfStars(level.stars);
            SetLevelProgress(level.record);
        }

		// Runs after every setter and reads level directly, so it needs this.level to be assigned
		// first.
		SetSwordScabbardClearance();

    }

	private void SetSwordScabbardClearance() {
		// The target starts as a copy of from, so a locked level's sword stays where it starts.
		swordPositionTween.to = new Vector3();
		swordPositionTween.to.x = swordPositionTween.from.x;
		swordPositionTween.to.z = swordPositionTween.from.z;
		swordPositionTween.to.y = swordPositionTween.from.y ;
		if (!level.locked)
		{
			// Worked example for an unlocked level with record 100, 2 stars and achievements
			// {true, false, true}: 10 + 10 + 30 + 15 + 0 + 15 = 80 units above from.y.
			swordPositionTween.to.y += !(level.locked) && level.record > 0 ? 10 : 0;
			swordPositionTween.to.y += level.record >= 100 ? 10 : 0;
			swordPositionTween.to.y += level.stars * 15;
			// Indexes three entries of savedAchievements, so the array must hold at least three.
			swordPositionTween.to.y += (level.savedAchievements[0]) ? 15 : 0;
			swordPositionTween.to.y += (level.savedAchievements[1]) ? 15 : 0;
			swordPositionTween.to.y += (level.savedAchievements[2]) ? 15 : 0;
		}
	}

	private void SheatheSword() {
		// Plays the sword tween back toward its from position.
		swordPositionTween.PlayReverse();
	}

    private void SetLevelNumberText(int levelNumber)
    {
        levelNumberLabel.text = string.Empty + levelNumber;
    }

    private void SetAchievements(bool[] achievements)
    {
        achievement1.color = ColorUtil.AchievementTintColor(level);
        achievement2.color = ColorUtil.AchievementTintColor(level);
        achievement3.color = ColorUtil.AchievementTintColor(level);

        achievement1.gameObject.SetActive(achievements[0]);
        achievement2.gameObject.SetActive(achievements[1]);
        achievement3.gameObject.SetActive(achievements[2]);

        // Only the container's own sprite is switched off for locked levels; the markers inside
        // follow the array above.
        achievementsContainer.enabled = !level.locked;

    }

    private void SetNumberOfStars(int numStars)
    {
        star1.gameObject.SetActive(numStars > 0);
        star2.gameObject.SetActive(numStars > 1);
        star3.gameObject.SetActive(numStars > 2);
    }

    private void SetLevelProgress(int progressInPercent) 
    {
        levelProgressLabel.text = progressInPercent + "%";
        levelProgressLabel.gameObject.SetActive(!level.locked);
        unlockLabel.gameObject.SetActive(level.locked);

        // Locked levels get an empty sprite name rather than a lock icon.
        button.spriteName = level.locked ? string.Empty : "play";
        button.color = level.locked ? ColorUtil.LightTextColor() : ColorUtil.MainTintColor(level);
        // Unlike the flag view, a locked level number here uses the dark text colour.
        levelNumberLabel.color = level.locked ? ColorUtil.DarkTextColor() : ColorUtil.MainTintColor(level);

    }

    private void SetLevelType(LevelType type)
    {
        switch (type)
        {
            case LevelType.Locked:
                // Playing and Victory share the same sprites and differ only in whether the stars
                // container is shown.
                katanaSprite.spriteName = "sverdOFF";
                scabbardSprite.spriteName = "slireOFF";

                starsContainer.gameObject.SetActive(false);
                break;
            case LevelType.Playing:
                katanaSprite.spriteName = "sverdON";
                scabbardSprite.spriteName = "slireON";

                starsContainer.gameObject.SetActive(false);
                break;
            case LevelType.Victory:
                katanaSprite.spriteName = "sverdON";
                scabbardSprite.spriteName = "slireON";

                starsContainer.gameObject.SetActive(true);
                break;
        }

        this.type = type;
    }
}
