/*
 * Draws an immediate-mode debug menu on every OnGUI call, centred horizontally. Its buttons call
 * the UIController directly to force UI states: hide, resume, pause, level completion with or
 * without unlock, game over, star loss or gain, and an info message. It keeps no state beyond
 * three layout constants.
 */
using UnityEngine;

public class DebugPanel : MonoBehaviour 
{
	//------------------------------------------------------------------------
	// Properties
	
	public UIController uiController;
	
	private int panelOffsetY = 50;
	private int panelWidth	= 220;
	private int itemHeight	= 20;
	
	//------------------------------------------------------------------------
	// Unity Methods
	
	void OnGUI()
	{
		// Example: on an 800-pixel-wide screen panelX is 400 - 110 = 290, so the box spans x 280
		// to 520, leaving 10 pixels of padding on each side of the 220-pixel button area.
		int panelX = Screen.width/2 - panelWidth /2;
		GUI.Box( new Rect( panelX - 10, 10 + panelOffsetY, panelWidth + 20, itemHeight * 9 ), "Debug Menu" );
		
		// Each row sits at a multiple of itemHeight plus panelOffsetY, with two half-width buttons
		// per row. Row 2 starts at y 90, and row 5 is left blank between the game-state buttons
		// and the star buttons.
		if( GUI.Button( new Rect( panelX, itemHeight * 2  + panelOffsetY, panelWidth/2, itemHeight ), "Hidden" ) )
		{
			uiController.Hide();
		}
		
		if( GUI.Button( new Rect( panelX + panelWidth/2, itemHeight * 2 + panelOffsetY, panelWidth/2, itemHeight ), "Playing" ) )
		{
			uiController.ResumePressed();
		}
		
		if( GUI.Button( new Rect( panelX, itemHeight * 3 + panelOffsetY, panelWidth/2, itemHeight ), "Paused" ) )
		{
			uiController.PausePressed();
		}
		
		if( GUI.Button( new Rect( panelX + panelWidth/2, itemHeight * 3 + panelOffsetY, panelWidth/2, itemHeight ), "Win/Lock" ) )
		{
			uiController.LevelCompleted( false );
		}
		
		if( GUI.Button( new Rect( panelX, itemHeight * 4 + panelOffsetY, panelWidth/2, itemHeight ), "Win/Unlock" ) )
		{
			uiController.LevelCompleted( true );
		}
		
		if( GUI.Button( new Rect( panelX + panelWidth/2, itemHeight * 4 + panelOffsetY, panelWidth/2, itemHeight ), "Lose/Lock" ) )
		{
			uiController.GameOver( false );
		}
		
		if( GUI.Button( new Rect( panelX, itemHeight * 6 + panelOffsetY, panelWidth/2, itemHeight ), "- Star" ) )
		{
			uiController.StarLost();
		}
		
		if( GUI.Button( new Rect( panelX + panelWidth/2, itemHeight * 6 + panelOffsetY, panelWidth/2, itemHeight ), "+ Star" ) )
		{
			uiController.StarCollected();
		}
		
		if( GUI.Button( new Rect( panelX, itemHeight * 7 + panelOffsetY, panelWidth, itemHeight ), "Show Info View" ) )
		{
			uiController.ShowInfoText( "GHOST!" );
		}
	}
}
