/*
 * Shows after a 0.3-second tween delay and hides at once; without a tween it simply shows or
 * hides.
 */
using UnityEngine;

public class PauseButton : GameMenuButton
{
	public override void Show ()
	{
		var tween = GetTweenPosition();
		if (tween != null)
			tween.delay = 0.3f;
		
		base.Show ();
	}
	
	public override void Hide ()
	{
		var tween = GetTweenPosition();
		if(tween != null)
			tween.delay = 0f;
		
		base.Hide ();
	}
}
