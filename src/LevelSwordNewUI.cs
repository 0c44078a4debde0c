/*
 * Renders one level on the level-select screen as a sword that rises from the bottom of the
 * canvas. initSword rebuilds the whole look from the saved Level for the current world and
 * levelNo, including locked state, tint, record text, stars, achievement icons and the target
 * sword height; Update calls it every frame and then animates the item according to the parent
 * CanvasController's show flag.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class LevelSwordNewUI : MonoBehaviour
{
    NewUIMenuController menuController;

    public int levelNo = 1;
    public int record;
    public bool isLocked = true;
    public bool a1 = false, a2 = false, a3 = false;

    public Image sword;

    public Button lockedButton;
    public Button startButton;

    public Image starBanner;

    public Image star1, star2, star3;

    public Image achievement1;
    public Image achievement2;
    public Image achievement3;

    public Text locked;
    public Text percent;

    public Text levelNumber;
    public Text levelNumberLocked;

    public RectTransform rectTransform;

    public Color[] worldTintColor;
    public Color lockedTintColor;

    public int worldIndex;

    public Outline outline;

    float swordHeight;

    CanvasController canvasController;
    void Start()
    {
        menuController = GameObject.FindObjectOfType<NewUIMenuController>();
        canvasController = GetComponentInParent<CanvasController>();
        rectTransform = GetComponent<RectTransform>();
        initSword();
    }

    void initSword()
    {
        // Any world other than "A" maps to index 1; the Level lookup uses the 1-based number
        // worldIndex + 1.
        if (menuController.world == "A")
            worldIndex = 0;
        else worldIndex = 1;

        Level level = WorldsManager.Instance.GetLevelInWorld(worldIndex + 1, levelNo);
        bool actuallyLocked = level.locked;
        Color tint = worldTintColor[worldIndex];



        if (actuallyLocked)
        {
            tint = lockedTintColor;

            swordLocked.SetActive(true);
            swordUnlocked.SetActive(false);
            scabbardLocked.SetActive(true);
            scabbardUnlocked.SetActive(false);

            levelNumberLocked.text = level.levelNumber.ToString();
            levelNumberLocked.color = tint;
        }
        else
        {
            swordLocked.SetActive(false);
            swordUnlocked.SetActive(true);
            scabbardLocked.SetActive(false);
            scabbardUnlocked.SetActive(true);

            levelNumber.text = level.levelNumber.ToString();
            levelNumber.color = tint;
        }

        // The outline and the unearned achievement icons use the tint at 30% opacity.
        Color transparent = new Color(tint.r, tint.g, tint.b, 0.3f);
        outline.effectColor = transparent;

        startButton.image.color = tint;

        // Lays levels out 220 units apart from x = 100: level 3 sits at 540.
        rectTransform.anchoredPosition = new Vector2(100 + (level.levelNumber - 1) * 220, rectTransform.anchoredPosition.y);

        star1.enabled = false;
        star2.enabled = false;
        star3.enabled = false;

        percent.enabled = false;
        starBanner.enabled = false;

        // swordHeight is how far the blade slides up once the item is in place; it grows with
        // progress.
        swordHeight = 0;

        if (actuallyLocked)
        {
            locked.text = LocalizationManager.GetString("Locked");
            locked.enabled = true;

            achievement1.color = lockedTintColor;
            achievement2.color = lockedTintColor;
            achievement3.color = lockedTintColor;
        }
        else
        {
            achievement1.color = transparent;
            achievement2.color = transparent;
            achievement3.color = transparent;

            startButton.interactable = true;
            swordHeight += 10;

            locked.enabled = false;

            // Below 100 the height scales with the record percent: a record of 50 gives 10 + 40 =
            // 50. At 100 or more it adds 80, plus 15 per star reached at 200, 300 and 400.
            if (level.record < 100)
            {
                swordHeight += level.record * 0.8f;
                percent.enabled = true;
                percent.text = level.record.ToString() + "%";
            }
            else
            {
                swordHeight += 80;
                starBanner.enabled = true;
                if (level.record >= 200)
                {
                    star1.enabled = true;
                    swordHeight += 15;
                }
                if (level.record >= 300)
                {
                    star2.enabled = true;
                    swordHeight += 15;
                }
                if (level.record >= 400)
                {
                    star3.enabled = true;
                    swordHeight += 15;
                }
            }

            // Each earned achievement adds another 15, so a fully completed level reaches 10 + 80
            // + 45 + 45 = 180.
            if (level.savedAchievements[0])
            {
                achievement1.color = tint;
                swordHeight += 15;
            }
            if (level.savedAchievements[1])
            {
                achievement2.color = tint;
                swordHeight += 15;
            }
            if (level.savedAchievements[2])
            {
                achievement3.color = tint;
                swordHeight += 15;
            }
        }
    }

    public void playPressed()
    {
        Scorekeeping.startWithIntro = true;
        menuController.selectLevel(levelNo);
    }

    public void achievementsPressed()
    {
        menuController.showAchievements(levelNo);
    }

    float showtime = 0;

    public GameObject swordUnlocked, swordLocked;
    public GameObject scabbardUnlocked, scabbardLocked;

    float hidespeed = 100;
    // Update is called once per frame
    void Update()
    {
        // Rebuilding every frame keeps the sword in step with saved progress and picks up a
        // levelNo assigned after Start.
        initSword();
        if (sword.canvas.enabled)
        {
            if (canvasController.show)
            {
                showtime += Time.deltaTime;
                // Waits 0.2 s after the canvas starts showing before the item begins to rise.
                if (showtime > 0.2f)
                {
                    
                    if (rectTransform.anchoredPosition.y < -0.1f)
                    {
                        // Rises at 1500 units per second and clamps at y = 0 so it never
                        // overshoots.
                        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x,
                            Mathf.Min(rectTransform.anchoredPosition.y + 1500 * Time.deltaTime, 0));
                    }
                    else
                    {
                        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, 0);
                        // Moves the blade 30% of the remaining distance toward swordHeight each
                        // frame, an ease-out whose speed depends on the frame rate.
                        sword.rectTransform.anchoredPosition += 0.3f * (new Vector2(sword.rectTransform.anchoredPosition.x, swordHeight) - sword.rectTransform.anchoredPosition);
                    }
                }

            }
            else
            {
                showtime = 0;
                rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y - (hidespeed * Time.deltaTime));
                // Fall speed grows every frame by 100 + 20 per level number, so level 1 gains 120
                // and level 5 gains 200, and higher levels drop away faster.
                hidespeed += 100 + levelNo * 20;
            }
        }
        else
        {
            hidespeed = 150;
            showtime = 0;
            sword.rectTransform.anchoredPosition = Vector2.zero;
            // Parks the hidden item lower the higher its level, e.g. level 3 at -470, so the
            // swords reach their places one after another when shown.
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, -350 - (levelNo * 40));
        }


    }
}
