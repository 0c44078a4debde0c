/*
 * Runs the in-level menu shown on pause, victory and game over. Each frame while its canvas is
 * enabled, Update reads the static Scorekeeping flags, waits a state-dependent delay before
 * animating the buttons and circle in, and picks the title once per result using the victory and
 * gameover latches. The click handlers are gated by clickready and, through the shared action
 * methods, reset the achievement icons, play a sound, drive the animators and write the
 * Scorekeeping flags (readyToRestart, toMenu, countdown, showAds) that the rest of the game reads.
 * removeScoreAndRecord clears clickready, so later clicks are ignored until it is set true again.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GameMenuCanvas : CanvasController
{
    public Text title;
    public Text titleShadow;

    public Animator buttonAnimator;
    public Animator sirkelAnimator;
    public Button playButton;
    public Button nextButton;
    public Button menuButton;
    public Button achievementsButton;
    public Image achievementsButtonA1;
    public Image achievementsButtonA2;
    public Image achievementsButtonA3;
    public Button replayButton;
    public Text newAchievementText;
    public Image newAchievementImage;
    public GameObject newAchievement;

    /// <summary>
    /// Clicks are ignored while this is false; this class only ever sets it to false.
    /// </summary>
    public bool clickready = false;

    private AchievementsCanvas achievements;

    private bool gameover;
    private bool victory;

    /// <summary>
    /// Count results over the scene's lifetime and select which of the three rotating title strings
    /// appears next.
    /// </summary>
    private int gameovers;
    private int victories;

    public bool debugMode;
    private bool showing;

    public Color[] worldColors;

	// Use this for initialization
	void Start()
    {
        Scorekeeping.readyToRestart = false;

        // Defaults to world 1 when no Scorekeeping instance exists; worldColors is indexed with
        // worldNo - 1, so it needs an entry for each world number used.
        int worldNo = 1;

        if (Scorekeeping.Instance != null)
        {
            worldNo = Scorekeeping.Instance.worldNumber;
        }


        newAchievementImage.color = worldColors[worldNo - 1];
        newAchievementText.color = worldColors[worldNo - 1];

        newAchievement.SetActive(false);
        // Looked up once here; achievementsClick writes the current world and level into it before
        // showing it.
        achievements = GameObject.FindObjectOfType<AchievementsCanvas>();


        
	}

    public void playClick()
    {
        if (clickready)
        {
            // Raising countdown makes Update hide the menu and clear the title, and lets
            // CountdownCanvas run its 3-2-1 sequence.
            Scorekeeping.countdown = true;

            cleanUpAchievementsButton();
            SoundManager.PlaySound(SoundManager.SoundType.Close);
            sirkelAnimator.SetBool("visSirkel", false);
            buttonAnimator.SetBool("countdown", true);
            buttonAnimator.SetBool("reload", false);
        }
    }

    public void nextClick()
    {
        if (clickready)
        {
            nextAction();
        }
    }

    private float waitedForShowing = 0;
    public float waitTimeForTransitionToFinish = 1.0f;
    private float waitTimeForShowing = 2.0f;
    public void nextAction()
    {

        SoundManager.PlaySound(SoundManager.SoundType.WorldSelect);
        // Compared with menuAction this also sets startWithIntro, sets toMenu false rather than
        // true, and leaves menuStartingPoint alone.
        Scorekeeping.readyToRestart = true;
        Scorekeeping.startWithIntro = true;
        cleanUpAchievementsButton();
        buttonAnimator.SetBool("showMenu", false);
        buttonAnimator.SetBool("countdown", false);
        sirkelAnimator.SetBool("visSirkel", false);
        removeScoreAndRecord();
        Scorekeeping.toMenu = false;
        Scorekeeping.showAds = false;
    }

    private void removeScoreAndRecord()
    {
        // Every exit path passes through here, so clearing clickready blocks further clicks while
        // the score and record animators play their exit.
        clickready = false;
        ScoreCanvas sc = GameObject.FindObjectOfType<ScoreCanvas>();
        sc.percent.SetBool("exit", true);
        sc.newRecord.SetBool("exit", true);
    }

    public void menuAction()
    {
        SoundManager.PlaySound(SoundManager.SoundType.WorldSelect);
        cleanUpAchievementsButton();
        // Gives, for example, "W2" when leaving from world 2.
        PrefsManager.menuStartingPoint = "W" + Scorekeeping.Instance.worldNumber.ToString();
        buttonAnimator.SetBool("showMenu", false);
        buttonAnimator.SetBool("countdown", false);
        sirkelAnimator.SetBool("visSirkel", false);
        Scorekeeping.readyToRestart = true;
        removeScoreAndRecord();
        Scorekeeping.toMenu = true;
        Scorekeeping.showAds = false;
    }

    public void menuClick()
    {
        if (clickready)
        {
            menuAction();
        }
    }

    public void achievementsClick()
    {
        if (clickready)
        {
            SoundManager.PlaySound(SoundManager.SoundType.Open);
            achievements.levelNumber = Scorekeeping.Instance.levelNumber;
            achievements.worldNumber = Scorekeeping.Instance.worldNumber;
            achievements.showCanvas(true);
            newAchievement.SetActive(false);
        }
    }

    public bool adsShouldBeShown()
    {
        if (PurchaseManager.HasRemovedAds() == true)
            return false;

        
        // No ads after a new unlock or achievement, on levels 1 to 3 unless the score reached 100,
        // or on low scores in world 1 (below 50) or world 2 (below 40). Example: world 2 with
        // score 45 passes these checks, world 1 with 45 does not.
        if ((Scorekeeping.currentLevel.levelNumber <= 3 && Scorekeeping.score < 100) ||
            (Scorekeeping.score < 50 && Scorekeeping.currentLevel.worldNumber == 1) ||
            (Scorekeeping.score < 40 && Scorekeeping.currentLevel.worldNumber == 2) ||
            Scorekeeping.newLevelUnlocked || Scorekeeping.newAchievement || Scorekeeping.newWorldUnlocked)
        {
            Debug.Log("Show no ads this time");
            return false;
        }

        // The integer Range(0, 4) returns 0 to 3, so only a 0 reaches the true return: one chance
        // in four.
        if (UnityEngine.Random.Range(0, 4) > 0)
        {
            return false;
        }

        return true;
    }

    public void replayAction()
    {
        cleanUpAchievementsButton();
        SoundManager.PlaySound(SoundManager.SoundType.DoubleJump);
        sirkelAnimator.SetBool("visSirkel", false);
        buttonAnimator.SetBool("showMenu", false);
        buttonAnimator.SetBool("countdown", true);

        // Setting reload along with countdown distinguishes a replay from resuming a pause, where
        // playClick sets reload false.
        buttonAnimator.SetBool("reload", true);

        Scorekeeping.readyToRestart = true;
        removeScoreAndRecord();

        // The ad decision is made only on replay; next and menu both turn ads off.
        Scorekeeping.showAds = adsShouldBeShown();
    }

    public void replayClick()
    {
        if (clickready)
        {
            replayAction();
        }
    }

    private void updateAchievementsButton()
    {
        Level l = WorldsManager.Instance.GetLevelInWorld(
            Scorekeeping.Instance.worldNumber, Scorekeeping.Instance.levelNumber);

        newAchievementImage.color = worldColors[Scorekeeping.Instance.worldNumber - 1];
        newAchievementText.color = worldColors[Scorekeeping.Instance.worldNumber - 1];
        // savedAchievements holds one flag per achievement slot, indexes 0 to 2; icons for
        // unearned slots stay as cleanUpAchievementsButton left them.
        if (l.savedAchievements[0])
        {
            achievementsButtonA1.enabled = true;
            achievementsButtonA1.color = worldColors[Scorekeeping.Instance.worldNumber - 1];
        }
        if (l.savedAchievements[1])
        {
            achievementsButtonA2.enabled = true;
            achievementsButtonA2.color = worldColors[Scorekeeping.Instance.worldNumber - 1];
        }
        if (l.savedAchievements[2])
        {
            achievementsButtonA3.enabled = true;
            achievementsButtonA3.color = worldColors[Scorekeeping.Instance.worldNumber - 1];
        }
        
    }

    private void cleanUpAchievementsButton()
    {
        // Called before every transition, so the icons stay off until updateAchievementsButton
        // turns the earned ones on again.
        achievementsButtonA1.enabled = false;
        achievementsButtonA2.enabled = false;
        achievementsButtonA3.enabled = false;
    }

	// Update is called once per frame
	void Update()
    {
	    // Everything below runs only while the canvas is enabled, so the latches and wait timer
	    // keep their values while it is hidden.
	    if(canvas.enabled)
        {
            Level nextLevel = WorldsManager.Instance.GetNextLevel(Scorekeeping.currentLevel);
            bool lastLevelInGame = true;
            // A missing next level and a locked one both count as the last level.
            if(nextLevel != null && nextLevel.locked == false)
            {
                lastLevelInGame = false;
            }


            if ((victory == false && lastLevelInGame) ||
                Scorekeeping.paused)
            {
                // Only the victory branch below turns the next button back on.
                nextButton.gameObject.SetActive(false);
            }

            // Hidden every frame and reactivated later in the same frame only in the paused
            // branch, so it shows only during a pause.
            playButton.gameObject.SetActive(false);
            

            // The complete screen leaves the menu untouched. In the next condition && binds
            // tighter than ||, so debugMode alone enters the showing branch, even during a
            // countdown.
            if (Scorekeeping.showingCompleteScreen)
            {

            }
            else if ((Scorekeeping.paused || Scorekeeping.victory || Scorekeeping.gameover) &&
                    !Scorekeeping.countdown || debugMode)
            {
                
                

                // The threshold is set in the else branch from the current state (pause 0, victory
                // 1.5 s, game over 2 s) and compared on the following frame against whatever value
                // it last held.
                if (showing == false &&
                    waitedForShowing >= waitTimeForShowing)
                {
                    
                    updateAchievementsButton();
                    buttonAnimator.SetBool("showMenu", true);
                    sirkelAnimator.SetBool("visSirkel", true);

                    showing = true;
                }
                else
                {
                    if (Scorekeeping.paused)
                    {
                        waitTimeForShowing = 0;
                    }
                    else if (Scorekeeping.victory)
                    {
                        waitTimeForShowing = 1.5f;
                    }
                    else
                    {
                        waitTimeForShowing = 2.0f;
                    }
                    waitedForShowing += Time.deltaTime;
                }
            }
            else
            {
                if (showing == true)
                {
                    buttonAnimator.SetBool("showMenu", false);
                    showing = false;
                }
                // Leaving the result states resets the latches and timer so the next victory or
                // game over picks a fresh title and waits again.
                gameover = false;
                victory = false;
                waitedForShowing = 0;
            }
            if (Scorekeeping.countdown)
            {
                title.text = string.Empty;
                titleShadow.text = string.Empty;
            }
            else if (Scorekeeping.paused)
            {
                playButton.gameObject.SetActive(true);
                title.text = LocalizationManager.GetString("Pause");
                titleShadow.text = LocalizationManager.GetString("Pause");
            }
            else if (Scorekeeping.victory)
            {
                // The victory latch makes the title, the counter and the new-achievement badge
                // update once per victory rather than every frame.
                if (victory == false)
                {
                    victory = true;
                    nextButton.gameObject.SetActive(true);
                    // Title priority: game completed, then world unlocked, level unlocked, new
                    // record and finally the rotating victory text; only game completed hides the
                    // next button.
                    if (Scorekeeping.gameCompleted)
                    {
                        title.text = LocalizationManager.GetString("GameCompleted");
                        titleShadow.text = LocalizationManager.GetString("GameCompleted");
                        nextButton.gameObject.SetActive(false);
                    }
                    else if (Scorekeeping.newWorldUnlocked)
                    {
                        title.text = LocalizationManager.GetString("WorldUnlocked");
                        titleShadow.text = LocalizationManager.GetString("WorldUnlocked");
                    }
                    else if (Scorekeeping.newLevelUnlocked)
                    {
                        title.text = LocalizationManager.GetString("LevelUnlocked");
                        titleShadow.text = LocalizationManager.GetString("LevelUnlocked");
                    }
                    else if (Scorekeeping.record)
                    {
                        title.text = LocalizationManager.GetString("NewRecord");
                        titleShadow.text = LocalizationManager.GetString("NewRecord");
                    }
                    else
                    {
                        // Rotates through the keys Victory0, Victory1 and Victory2.
                        title.text = LocalizationManager.GetString("Victory" + victories % 3);
                        titleShadow.text = LocalizationManager.GetString("Victory" + victories % 3);
                    }
                    victories++;
                    //Show new achievement
                    if (Scorekeeping.newAchievement)
                    {
                        newAchievement.SetActive(true);
                    }
                    else
                    {
                        newAchievement.SetActive(false);
                    }
                }
            
            }
            else if (Scorekeeping.gameover && victory == false)
            {
                // The victory == false check on the enclosing branch keeps a game over from
                // replacing a latched victory title; this latch then fixes the game-over title
                // once.
                if (gameover == false)
                {
                    if (Scorekeeping.record)
                    {
                        title.text = LocalizationManager.GetString("NewRecord");
                        titleShadow.text = LocalizationManager.GetString("NewRecord");
                    }
                    else
                    { 
                        // Keys GameOver0 to GameOver2 rotate; the fourth game over (gameovers = 3)
                        // uses GameOver0 again.
                        title.text = LocalizationManager.GetString("GameOver" + gameovers % 3);
                        titleShadow.text = LocalizationManager.GetString("GameOver" + gameovers % 3);
                    }
                    gameovers++;
                    gameover = true;
                }
                
            }
            else
            {
                title.text = string.Empty;
                titleShadow.text = string.Empty;
            }
            

        }

	}
}
