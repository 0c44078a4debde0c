/*
 * Scales a UI element between hideScale and its localScale captured in Start. Each frame it
 * follows the parent CanvasController: transitions lerp each axis by the eased showT or hideT, and
 * otherwise the scale snaps.
 */
using UnityEngine;

public class ScaleTweener : NewUITweener {
	private Vector3 initScale;
	public Vector3 hideScale;

	RectTransform rectTransform;

	// Use this for initialization
	void Start () {
		rectTransform = GetComponent<RectTransform>();
		initScale = Vector3.zero + rectTransform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if(cc.show) {
			if(cc.showTransition) {
				//https://www.desmos.com/calculator/jakweucw7z
				float t = showT();
				// With hideScale zero, initial scale one and t 0.5, each axis is 0.5; an eased t
				// past 1 overshoots.
				rectTransform.localScale = new Vector3(LerpUnclamped(hideScale.x, initScale.x, t), LerpUnclamped(hideScale.y, initScale.y, t), LerpUnclamped(hideScale.z, initScale.z, t));
			} else {
				rectTransform.localScale = initScale;
			}

		} else {
			if(cc.hideTransition) {
				float t = hideT();
				rectTransform.localScale = new Vector3(LerpUnclamped(initScale.x, hideScale.x, t), LerpUnclamped(initScale.y, hideScale.y, t), LerpUnclamped(initScale.z, hideScale.z, t));
			} else {
				rectTransform.localScale = hideScale;
			}
		}
	}
}
