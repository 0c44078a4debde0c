/*
 * Shows one level as a flag on the level-select view. SetLevel takes a Level and picks the flag
 * sprites, star count, achievement markers, progress text and colours from three things: whether
 * the level is locked, whether its record reached 100, and its stars. Taps on the flag or on its
 * lower part go to the scene's WorldView with the stored level, so the handlers do nothing until
 * SetLevel has run.
 */
using UnityEngine;

public class LevelFlag : GUIElement
{

	/*
	 * level flag: upperflag-playing@2x
	 * level lock: lowerflag-locked@2x
	 * play button: play@2x
	 * lock button: lock@2x
	 */

	public GameObject starsContainer;
	public GameObject labelsContainer;

	public UILabel levelNumberLabel;
	public UILabel levelProgressLabel;
	public UILabel unlockLabel;

	public UISprite star1;
	public UISprite star2;
	public UISprite star3;
	public UISprite achievement1;
	public UISprite achievement2;
	public UISprite achievement3;

	public UISprite upperFlagSprite;
	public UISprite lowerFlagSprite;
	public UISprite button;

	/// <summary>
	/// SetLevel only ever picks Locked, Playing or Victory, and SetLevelType has cases for just
	/// those three; any other value would change only the stored type.
	/// </summary>
	public enum LevelFlagType { Locked, Playing, Victory, Bronze, Silver, Gold };
	LevelFlagType type;

	public Level level;

	#region EventHandlers
	public void OnFlagTapped()
	{
		if ( level != null )
			FindObjectOfType<WorldView>().LevelTapped(level);
	}

	public void OnSubFlagTapped()
	{
		if ( level != null )
			FindObjectOfType<WorldView>().LevelAchievementsTapped(level);
	}
	#endregion


	public void SetLevel(Level level)
	{
		unlockLabel.color = ColorUtil.LightTextColor();
		levelProgressLabel.color = ColorUtil.DarkTextColor();

		// Stored before any setter runs, because SetAchievements and SetLevelProgress read lock
		// state, stars and tint colours from this field rather than from their arguments.
		this.level = level;

		SetLevelNumberText(level.levelNumber);

		if (level.locked)
		{
			SetLevelType(LevelFlagType.Locked);
			SetLevelProgress(0);
			SetNumberOfStars(0);
			SetAchievements(new bool[] { false, false, false });
		}
		else
		{
			// The record is a percentage. A record of 100 gives Victory and shows the stars
			// container; 99 gives Playing and hides it.
			if (level.record >= 100)
				SetLevelType(LevelFlagType.Victory);
			else
				SetLevelType(LevelFlagType.Playing);

			SetAchievements(level.savedAchievements);
			SetNumberOfStars(level.stars);
			SetLevelProgress(level.record);
		}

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

		// Needs at least three entries. The locked path passes a new all-false array, so all three
		// markers hide.
		achievement1.gameObject.SetActive(achievements[0]);
		achievement2.gameObject.SetActive(achievements[1]);
		achievement3.gameObject.SetActive(achievements[2]);
	}

	private void SetNumberOfStars(int numStars)
	{
		// Stars fill in order. numStars 2 shows star1 and star2 only, 0 hides all three, and 3 or
		// more shows all three.
		star1.gameObject.SetActive(numStars > 0);
		star2.gameObject.SetActive(numStars > 1);
		star3.gameObject.SetActive(numStars > 2);
	}

	private void SetLevelProgress(int progressInPercent) 
	{
		levelProgressLabel.text = progressInPercent + "%";
		levelProgressLabel.gameObject.SetActive(!level.locked);
		unlockLabel.gameObject.SetActive(level.locked);
		// Uses level.stars, not an argument, so the labels show only while the level has no stars.
		labelsContainer.gameObject.SetActive(level.stars == 0);
		// Locked levels get the lock button in light text colour; unlocked levels get the play
		// button tinted with the level's main colour.
		button.spriteName = level.locked ? "lock@2x" : "play@2x";
		button.color = level.locked ? ColorUtil.LightTextColor() : ColorUtil.MainTintColor(level);
		levelNumberLabel.color = level.locked ? ColorUtil.LightTextColor() : ColorUtil.MainTintColor(level);
	}
	
	private void SetLevelType(LevelFlagType type)
	{
		switch (type)
		{
			case LevelFlagType.Locked:
				upperFlagSprite.spriteName = "upperflag-locked@2x";
				lowerFlagSprite.spriteName = "lowerflag-locked@2x";

				starsContainer.gameObject.SetActive(false);
				break;
			case LevelFlagType.Playing:
				upperFlagSprite.spriteName = "upperflag-playing@2x";
				lowerFlagSprite.spriteName = "lowerflag-playing@2x";

				starsContainer.gameObject.SetActive(false);
				break;
			case LevelFlagType.Victory:
				upperFlagSprite.spriteName = "upperflag-victory@2x";
				lowerFlagSprite.spriteName = "lowerflag-victory@2x";

				starsContainer.gameObject.SetActive(true);
				break;
		}

		this.type = type;
	}
}
