/*
 * Fills three achievement rows from parallel arrays, showing each title and dimming every row
 * whose achieved flag is false.
 */
using UnityEngine;

public class AchievementsCurtain : GameMenuButton
{
	public UIWidget firstContainer;
	public UIWidget secondContainer;
	public UIWidget thirdContainer;

	public UILabel firstText;
	public UILabel secondText;
	public UILabel thirdText;

	public void SetAchievements(string[] achievements, bool[] achieved)
	{
		firstText.text = achievements[0];
		secondText.text = achievements[1];
		thirdText.text = achievements[2];

		// Achieved rows are fully opaque and others are drawn at 0.3 alpha; both arrays need at
		// least three entries or indexing throws.
		firstContainer.alpha = (achieved[0]) ? 1.0f : 0.3f;
		secondContainer.alpha = (achieved[1]) ? 1.0f : 0.3f;
		thirdContainer.alpha = (achieved[2]) ? 1.0f : 0.3f;
	}
}
