/*
 * Shows the world-select menu with progress totals for each world. Each time it is shown, it reads
 * levels 1 to 8 of worlds 1 and 2. It caps each record at 100 for the percentage, turns records of
 * exactly 200, 300 or 400 into 1, 2 or 3 stars, and counts saved achievements out of 24, which is
 * 8 levels times 3. World 2 appears locked while its first level is locked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WorldSelectCanvas : CanvasController {

	public Text w1Percent, w1Stars, w1Achievements;
	public Text w2Percent, w2Stars, w2Achievements;
	public GameObject w2, w2Locked;

	public GameObject w1Bg, w2Bg;

	public GameObject mainCam;

	void Start() {
		canvas.enabled = false;
	}

    public void boughtWorld(int w) {
        if(w == 2) {
            w2Locked.SetActive(false);
            w2.SetActive(true);
        }
    }

	/// <summary>
	/// Waits t seconds on a coroutine before deactivating the main camera, so the caller isn't
	/// blocked.
	/// </summary>
	public void disableMainCamAfterTime(float t) {
		StartCoroutine(disableMainCam(t));
	}

	IEnumerator disableMainCam(float t) {
		yield return new WaitForSeconds(t);
		mainCam.SetActive(false);
	}

    protected override void onShowingCanvas() {
        SoundManager.PlaySound(SoundManager.SoundType.WorldSelect);
        showAnimation();

        	// The locked panel is hidden first and turned back on below only if level 1 of world 2
        	// is locked.
        	w2Locked.SetActive(false);
        
            for(int w = 1 ; w <= 2 ; w++) {
                int totalScore = 0;
                int totalStars = 0;
                int totalAchievements = 0;
                for(int l = 1 ; l <= 8 ; l++) {
                    Level lvl = WorldsManager.Instance.GetLevelInWorld(w, l);
                    // Example: four levels at 100 or more and four at 50 give 600 of 800, shown as
                    // 75%.
                    totalScore += Mathf.Min(100, lvl.record);
                    // Only these exact values earn stars. A record of 250 counts 100 toward the
                    // percentage and earns no stars.
                    if(lvl.record == 200) totalStars+=1;
                    else if(lvl.record == 300) totalStars+=2;
                    else if(lvl.record == 400) totalStars+=3;
                    if(lvl.savedAchievements[0]) totalAchievements++;
                    if(lvl.savedAchievements[1]) totalAchievements++;
                    if(lvl.savedAchievements[2]) totalAchievements++;
                    if(l == 1 && w == 2) {
                        if(lvl.locked) {
                            w2.SetActive(false);
                            w2Locked.SetActive(true);
                        } else {
                            w2.SetActive(true);
                        }

                    }
                }
                if(w == 1) {
                    w1Percent.text = Mathf.RoundToInt(100f * totalScore / 800f) + "%";
                    w1Stars.text = totalStars + "/24";
					w1Achievements.text = totalAchievements + "/24";
                } else {
                    w2Percent.text = Mathf.RoundToInt(100f * totalScore / 800f) + "%";
                    w2Stars.text = totalStars + "/24";
					w2Achievements.text = totalAchievements + "/24";
                }
            }
    }

    protected override void onHidingCanvas() {
        SoundManager.PlaySound(SoundManager.SoundType.MainMenu);
    }
}
