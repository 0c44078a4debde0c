/*
 * Displays a record string in a label and, like the banner elements, delays its position tween by
 * 0.3 seconds on show but not on hide.
 */
using UnityEngine;

public class CurrentRecord : GUIElement 
{
	//------------------------------------------------------------------------
	// Properties
	
	public UILabel recordLabel;
	
	//------------------------------------------------------------------------
	// Setup Methods
	
	public void SetRecord( string record )
	{
		recordLabel.text = record;
	}
	
	//------------------------------------------------------------------------
	// GUIElement Methods
	
	public override void Show ()
	{
		// The delay is written to the tween before base.Show so that call runs with it.
		var tween = GetTweenPosition();
		tween.delay = 0.3f;
		base.Show ();
	}
	public override void Hide ()
	{
		var tween = GetTweenPosition();
		tween.delay = 0f;
		base.Hide ();
	}
}
