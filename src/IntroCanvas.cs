/*
 * Labels the level intro with the localized world and level names and mirrors
 * Scorekeeping.introPlaying into the animator's intro flag every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class IntroCanvas : CanvasController
{
    public Text introText;
    public Text introTextShadow;
    public Text skipText;

    bool showing = false;
    float duration = 2f;

    // Use this for initialization
    void Start()
    {
        // World 1 level 1 is used when no Scorekeeping instance exists; the text joins the World2
        // string, the Level string and 3 for world 2 level 3.
        int worldNumber = 1;
        int levelNumber = 1;
        if (Scorekeeping.Instance != null)
        {
            worldNumber = Scorekeeping.Instance.worldNumber;
            levelNumber = Scorekeeping.Instance.levelNumber;
        }
        introText.text = LocalizationManager.GetString("World" + worldNumber) + " " + LocalizationManager.GetString("Level") + " " + levelNumber;
        introTextShadow.text = LocalizationManager.GetString("World" + worldNumber) + " " + LocalizationManager.GetString("Level") + " " + levelNumber;
        skipText.text = LocalizationManager.GetString("TapToSkip");
        
        
    }

    // Update is called once per frame
    void Update()
    {
        duration -= Time.deltaTime;
        if(Scorekeeping.introPlaying)
        {
            animator.SetBool("intro", true);
        }
        else
        {
            animator.SetBool("intro", false);
        }
    }
}
