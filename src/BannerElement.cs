/*
 * Delays its show tween by 0.3 seconds but hides with no delay.
 */
using UnityEngine;

public class BannerElement : GUIElement {
	
	public override void Show ()
	{
		var tween = this.GetTweenPosition();
		tween.delay = 0.3f;
		base.Show ();
	}
	public override void Hide ()
	{
		var tween = this.GetTweenPosition();
		tween.delay = 0f;
		base.Hide ();
	}
}
