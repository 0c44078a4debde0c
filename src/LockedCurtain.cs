using UnityEngine;

public class LockedCurtain : GUIElement {
	public UILabel titleLabel;
	public UILabel contentLabel;

	public void SetLevel(Level l) {
		// _X_ in the localized text becomes the level number, _Y_ its world's name, _X-1_ the level before.
		contentLabel.text = LocalizationManager.GetString("LockedLevelText").Replace("_X_", ""+l.levelNumber).Replace("_Y_", WorldsManager.Instance.GetWorld(l.worldNumber).GetWorldName()).Replace("_X-1_", ""+(l.levelNumber-1));
	}

	public void SetWorld(World w) {
		// Expects a world numbered one below; for the first world that lookup may find nothing.
		World prevWorld = WorldsManager.Instance.GetWorld(w.worldNumber - 1);
		contentLabel.text = LocalizationManager.GetString("LockedWorldText").Replace("_X_", "" + w.GetWorldName()).Replace("_Y_", prevWorld.GetWorldName());
	}
}
