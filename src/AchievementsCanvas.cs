/*
 * Fills a level's achievement panel each time the canvas is shown. It looks up the level by
 * worldNumber and levelNumber, then writes a localized world-and-level heading and the three
 * achievement texts. Each achievement's icon and text get the world's colour when that achievement
 * is saved, and the inactive colours otherwise. Hiding the canvas plays the close sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsCanvas : CanvasController
{
	public Text achievementSuperTitleText;
	public Text achievement1Text;
	public Text achievement2Text;
	public Text achievement3Text;

	public Color inactiveColor = Color.white;
	public Color inactiveTextColor;
    public Color[] worldColors;

	public Image achievement1Image;
	public Image achievement2Image;
	public Image achievement3Image;

	public Image titleBG;

    /// <summary>
    /// One-based: worldNumber 2 selects worldColors[1], so worldColors needs at least as many
    /// entries as there are worlds.
    /// </summary>
    public int worldNumber;
    public int levelNumber;

    protected override void onShowingCanvas()
    {
        Level l = WorldsManager.Instance.GetLevelInWorld(worldNumber, levelNumber);

        titleBG.color = worldColors[worldNumber - 1];

        // For world 2, level 5 this joins the localized World2 and Level strings and the number 5,
        // separated by spaces.
        achievementSuperTitleText.text = LocalizationManager.GetString("World" + worldNumber) + " " + LocalizationManager.GetString("Level") + " " + levelNumber;
        // The achievement texts and savedAchievements are both read at indices 0 to 2, so each
        // needs at least three entries.
        achievement1Text.text = l.levelAchievements.GetAchievementTexts()[0];
        achievement2Text.text = l.levelAchievements.GetAchievementTexts()[1];
        achievement3Text.text = l.levelAchievements.GetAchievementTexts()[2];

        if (l.savedAchievements[0])
        {
            achievement1Image.color = worldColors[worldNumber - 1];
            achievement1Text.color = worldColors[worldNumber - 1];
        }
        else
        {
            achievement1Image.color = inactiveColor;
            achievement1Text.color = inactiveTextColor;
        }

        if (l.savedAchievements[1])
        {
            achievement2Image.color = worldColors[worldNumber - 1];
            achievement2Text.color = worldColors[worldNumber - 1];
        }
        else
        {
            achievement2Image.color = inactiveColor;
            achievement2Text.color = inactiveTextColor;
        }

        if (l.savedAchievements[2])
        {
            achievement3Image.color = worldColors[worldNumber - 1];
            achievement3Text.color = worldColors[worldNumber - 1];
        }
        else
        {
            achievement3Image.color = inactiveColor;
            achievement3Text.color = inactiveTextColor;
        }
    }

	protected override void onHidingCanvas() {
		SoundManager.PlaySound(SoundManager.SoundType.Close);
	}
}
