/*
 * Shows one world's level flags, filled from the world numbered worldNumber, and passes level taps
 * up to the level select controller found in the scene.
 */
using UnityEngine;

public class WorldView : MonoBehaviour {

	public LevelFlag[] levelFlags;

	public int worldNumber;

	private UILevelSelectController _uiController;
	/// <summary>
	/// Found once with FindObjectOfType and cached; the search repeats while none is found.
	/// </summary>
	protected UILevelSelectController uiController {
		get {
			if (this._uiController == null) {
				_uiController = FindObjectOfType<UILevelSelectController>();
			}
			return this._uiController;
		}
	}

	public virtual World GetWorld() {
		return WorldsManager.Instance.GetWorld(worldNumber);
	}

	// Use this for initialization
	void Start () {
		UpdateLevelFlags();
	}

	protected virtual void UpdateLevelFlags() {
		for (int i = 0; i < levelFlags.Length; i++) {
			// Flag i gets level i + 1 of the world, so flag 0 shows level 1.
			levelFlags[i].SetLevel(WorldsManager.Instance.GetLevelInWorld(worldNumber, i + 1));
		}
	}

	public void LevelTapped(Level level) {
		uiController.LevelTapped(level);
	}
	public void LevelAchievementsTapped(Level level) {
		uiController.LevelAchievementsTapped(level);
	}
}
