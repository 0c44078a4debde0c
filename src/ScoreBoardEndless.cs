using UnityEngine;

/**
 * Class should manage the UI for the endless scorekeeper.
 * This UI will be used when running the game in the reguler 
 * endless mode, but should also be usable for other types
 * of games that need a score.
 */
public class ScoreBoardEndless : GUIElement {

	//------------------------------------------------------------------------
	// Properties
	public UILabel scoreLabel;
	
	
	//------------------------------------------------------------------------
	// Unity Methods

	void Start () 
	{
	
	}
	
	/// <summary>
	/// Shows the score as plain digits.
	/// </summary>
	public void SetScore( int score )
	{
		scoreLabel.text = "" + score;
	}
}
