/*
 * Passes trigger entries from objects carrying a WorldViewDynamic with a world set to the level
 * select controller's WorldCollided.
 */
using UnityEngine;

public class WorldColider : MonoBehaviour {

	public UILevelSelectControllerDynamic uiController;

	void OnTriggerEnter(Collider other) {
		WorldViewDynamic worldView = other.gameObject.GetComponent<WorldViewDynamic>();
		if (worldView != null && worldView.GetWorld() != null && uiController != null) {
			uiController.WorldCollided(worldView);
		}
	}

}
