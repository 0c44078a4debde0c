/*
 * Plays the panel's own tweens: alpha forward or reversed to show or hide it, and position forward
 * or reversed to slide it. Each call does nothing when that tween is missing.
 */
using UnityEngine;

public class MainMenuPanel : GUIElement {

	public override void Show() {
		TweenAlpha alpha = GetTweenAlpha();
		if (alpha != null) {
			alpha.PlayForward();
		}
	}
	public override void Hide() {
		TweenAlpha alpha = GetTweenAlpha();
		if (alpha != null) {
			alpha.PlayReverse();
		}
	}

	public void Next() {
		TweenPosition position = GetTweenPosition();
		if (position != null) {
			position.PlayForward();
		}
	}
	public void Prev() {
		TweenPosition position = GetTweenPosition();
		if (position != null) {
			position.PlayReverse();
		}
	}
}
