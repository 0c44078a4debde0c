/*
 * A GUIElement that can enable or disable an attached UIButton, doing nothing when none is
 * attached.
 */
using UnityEngine;

public class GameMenuButton : GUIElement
{
	//------------------------------------------------------------------------
	// Public Methods
	
	public void SetEnabled( bool enabled )
	{
		UIButton button = GetComponent<UIButton>();
		
		if( button != null )
		{
			button.isEnabled = enabled;
		}
	}
	
}
