/*
 * Slides a UI element between hidePosition and its starting anchored position, which is captured
 * in Start. Each frame it follows the parent CanvasController's show state: transitions lerp by
 * the eased showT or hideT, and otherwise the position snaps.
 */
using UnityEngine;

public class AnchoredPositionTweener : NewUITweener {
	private Vector2 initPosition;
	public Vector2 hidePosition;

	RectTransform rectTransform;

	// Use this for initialization
	void Start () {
		rectTransform = GetComponent<RectTransform>();
		initPosition = Vector2.zero + rectTransform.anchoredPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(cc.show) {
			if(cc.showTransition) {
				//https://www.desmos.com/calculator/jakweucw7z
				float t = showT();
				// With hidePosition (0,-500), start (0,0) and t 0.5 this gives (0,-250); an eased
				// t above 1 overshoots past the start.
				rectTransform.anchoredPosition = new Vector2(LerpUnclamped(hidePosition.x, initPosition.x, t), LerpUnclamped(hidePosition.y, initPosition.y, t));
			} else {
				rectTransform.anchoredPosition = initPosition;
			}
		} else {
			if(cc.hideTransition) {
				float t = hideT();
				rectTransform.anchoredPosition = new Vector2(LerpUnclamped(initPosition.x, hidePosition.x, t), LerpUnclamped(initPosition.y, hidePosition.y, t));
			} else {
				rectTransform.anchoredPosition = hidePosition;
			}
		}
	}
}
