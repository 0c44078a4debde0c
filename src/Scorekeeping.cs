using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the score and state of the level run in its scene: percent, stars, victory and game over,
/// the record and achievements saved on completion, and the loads to the next scene. One in each
/// level scene, with the scene's world and level number set in the inspector.
/// </summary>
public class Scorekeeping : MonoBehaviour {
	public static Scorekeeping Instance;

	public int worldNumber;
	public int levelNumber;
	// Set in an endless level's scene; handed on to currentLevel.endless (CamTarget reads it).
	public bool endless;

	// Kept across scene loads: startWithIntro (set at first, so the first level opened plays its
	// intro; read and cleared by CamTarget), introPlaying and tutorialCount. The rest are reset when
	// a level starts.
	public static bool startWithIntro = true;
	public static bool introPlaying;
	public static int tutorialCount;

	public static bool paused;
	public static bool countdown;
	public static bool victory;
	public static bool gameover;
	public static bool gameCompleted;
	public static bool newWorldUnlocked;
	public static bool newLevelUnlocked;
	public static bool newAchievement;
	public static bool record;
	public static bool showingCompleteScreen;
	public static bool readyToRestart;
	public static bool toMenu;
	public static bool showAds;
	public static bool tutorialLevel;
	public static bool firstInstruction;
	public static bool firstInstructionShown;
	public static bool secondInstruction;
	public static bool secondInstructionShown;

	public static float percent;
	public static int stars;
	public static int score;

	public static Level currentLevel;

	/// <summary>
	/// The old NGUI in-level HUD, when the scene has one; null otherwise.
	/// </summary>
	public static UIController uiController;

	// Seconds of tutorial before the right-tap instruction, and from that tap to the left-tap one.
	private const float instructionDelay = 2f;

	void Awake() {
		Instance = this;

		currentLevel = WorldsManager.Instance.GetLevelInWorld(worldNumber, levelNumber);
		currentLevel.endless = endless;
		currentLevel.levelAchievements.Reset();
		uiController = FindObjectOfType<UIController>();

		paused = false;
		countdown = false;
		victory = false;
		gameover = false;
		gameCompleted = false;
		newWorldUnlocked = false;
		newLevelUnlocked = false;
		newAchievement = false;
		record = false;
		showingCompleteScreen = false;
		readyToRestart = false;
		toMenu = false;
		showAds = false;
		tutorialLevel = false;
		firstInstruction = false;
		firstInstructionShown = false;
		secondInstruction = false;
		secondInstructionShown = false;

		percent = 0;
		stars = 0;
		score = 0;
	}

	void Start() {
		if (uiController != null) {
			uiController.Show();
		}

		// Level 0 is the tutorial, which plays its own music from NinjaLevel.
		if (levelNumber == 0) {
			StartCoroutine(showFirstInstruction());
		} else {
			SoundManager.PlayWorldMusic(WorldsManager.Instance.GetWorld(worldNumber));
		}
	}

	private IEnumerator showFirstInstruction() {
		yield return new WaitForSeconds(instructionDelay);
		firstInstruction = true;
		if (uiController != null) {
			uiController.ShowRightTouchSpot(true);
		}
	}

	private IEnumerator showSecondInstruction() {
		yield return new WaitForSeconds(instructionDelay);
		if (!secondInstructionShown) {
			secondInstruction = true;
			if (uiController != null) {
				uiController.ShowLeftTouchSpot(true);
			}
		}
	}

	public static void rightTouchSpotPressed() {
		firstInstruction = false;
		firstInstructionShown = true;
		if (uiController != null) {
			uiController.ShowRightTouchSpot(false);
		}
		Instance.StartCoroutine(Instance.showSecondInstruction());
	}

	public static void leftTouchSpotPressed() {
		secondInstruction = false;
		secondInstructionShown = true;
		if (uiController != null) {
			uiController.ShowLeftTouchSpot(false);
		}
	}

	public static void pause() {
		paused = true;
		FunGridManager.paused = true;
	}

	public static void resume() {
		paused = false;
		countdown = false;
		FunGridManager.paused = false;
	}

	/// <summary>
	/// Called every frame with the front twin's progress; the first time it reaches 100 the level
	/// is won. An endless run's score is the number of pieces dealt ahead of the twins so far.
	/// </summary>
	public static void setPercent(float p) {
		bool wasCompleted = percent >= 100;
		percent = p;
		if (uiController != null) {
			uiController.SetProgressPercentage(Mathf.RoundToInt(p));
		}
		if (currentLevel.endless && score != EndlessController.repositions) {
			score = EndlessController.repositions;
			if (uiController != null) {
				uiController.scoreBoardEndless.SetScore(score);
			}
		}
		if (p >= 100 && !wasCompleted) {
			levelWon();
		}
	}

	/// <summary>
	/// Saves the achievements earned on this run, the score (100, plus 100 per star) when it is a
	/// record, and unlocks the next level.
	/// </summary>
	private static void levelWon() {
		LevelAchievements achievements = currentLevel.levelAchievements;
		achievements.LevelCompleted();
		achievements.CheckAchievements();
		bool[] accomplished = achievements.GetAchievementAccomplishments();
		bool[] saved = currentLevel.savedAchievements;
		for (int i = 0; i < accomplished.Length; i++) {
			if (accomplished[i] && !saved[i]) {
				Savings.saveAchievement(currentLevel.worldNumber, currentLevel.levelNumber, i);
				newAchievement = true;
			}
		}

		score = 100 + 100 * stars;
		saveScore();

		Level next = WorldsManager.Instance.GetNextLevel(currentLevel);
		if (next == null) {
			gameCompleted = true;
		} else if (next.locked) {
			Savings.unlockLevel(next.worldNumber, next.levelNumber);
			if (next.worldNumber != currentLevel.worldNumber) {
				newWorldUnlocked = true;
			} else {
				newLevelUnlocked = true;
			}
		}

		victory = true;
		showResult(true);
	}

	/// <summary>
	/// Ends the run with the percent reached (an endless run keeps its score and saves nothing); a
	/// second call, or one after victory, changes nothing.
	/// </summary>
	public static void gameOver() {
		if (victory || gameover) {
			return;
		}
		gameover = true;
		if (!currentLevel.endless) {
			score = Mathf.RoundToInt(percent);
			saveScore();
		}
		showResult(false);
	}

	private static void saveScore() {
		record = score > getRecordInt();
		if (record) {
			Savings.saveRecord(currentLevel.worldNumber, currentLevel.levelNumber, score);
		}
	}

	private static void showResult(bool completed) {
		if (uiController == null) {
			return;
		}
		if (currentLevel.endless) {
			uiController.gameMenu.SetDone(false, true);
			uiController.SetUIState(UIController.UIState.DoneEndless);
			return;
		}
		Level next = WorldsManager.Instance.GetNextLevel(currentLevel);
		bool nextLevelLocked = next == null || next.locked;
		if (completed) {
			uiController.LevelCompleted(nextLevelLocked);
		} else {
			uiController.GameOver(nextLevelLocked);
		}
		if (record) {
			uiController.NewRecord();
		}
		if (newAchievement) {
			uiController.NewAchievement();
		}
	}

	/// <summary>
	/// 0-100 is the best percent reached, 100 done without stars, 200, 300 and 400 done with 1, 2
	/// or 3 stars.
	/// </summary>
	public static int getRecordInt() {
		return currentLevel.record;
	}

	public static string getRecordString() {
		return Mathf.Min(100, getRecordInt()) + "%";
	}

	/// <summary>
	/// twin 0 is the front twin, 1 the rear one.
	/// </summary>
	public static void starpick(int twin) {
		stars++;
		if (twin == 0) {
			currentLevel.levelAchievements.StarCollectedByFirstNinja();
		} else {
			currentLevel.levelAchievements.StarCollectedBySecondNinja();
		}
		if (uiController != null) {
			uiController.StarCollected();
		}
	}

	public static void ghostpick(int twin) {
		if (twin == 0) {
			currentLevel.levelAchievements.GhostCollectedByFirstNinja();
		} else {
			currentLevel.levelAchievements.GhostCollectedBySecondNinja();
		}
	}

	// NinjaTwin counts the jumps in levelAchievements itself.
	public static void rightJump() {
	}

	public static void leftJump() {
	}

	public static void wasUnderground() {
		currentLevel.levelAchievements.WasUnderground();
	}

	public static void landedOnABox() {
		currentLevel.levelAchievements.LandedOnABox();
	}

	public static void landedOnASprett() {
		currentLevel.levelAchievements.LandedOnASprett();
	}

	public static string[] achievementTexts() {
		return currentLevel.levelAchievements.GetAchievementTexts();
	}

	/// <summary>
	/// The level's saved achievements, including those earned on this run once it is won.
	/// </summary>
	public static bool[] achievementAccomplishments() {
		return currentLevel.savedAchievements;
	}

	public static int numberAchievementsAccomplished() {
		int n = 0;
		foreach (bool accomplished in achievementAccomplishments()) {
			if (accomplished) {
				n++;
			}
		}
		return n;
	}

	public void reload(float delay) {
		StartCoroutine(loadAfterDelay(currentLevel.levelScene, delay));
	}

	public void nextLevel(float delay) {
		StartCoroutine(loadAfterDelay(WorldsManager.Instance.GetNextLevel(currentLevel).levelScene, delay));
	}

	public void menu(float delay) {
		StartCoroutine(loadAfterDelay("MenuNewUI", delay));
	}

	private IEnumerator loadAfterDelay(string scene, float delay) {
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(scene);
	}

	/// <summary>
	/// After the game menu's replay animation: the ad screen first when one is due, else reload.
	/// </summary>
	public void reloadAfterTransition() {
		if (showAds) {
			FindObjectOfType<AdsCanvas>().showAd("reload");
		} else {
			reload(0);
		}
	}

	public void menuAfterTransition() {
		if (toMenu) {
			menu(0);
		} else {
			nextLevel(0);
		}
	}
}
