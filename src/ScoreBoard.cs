/*
 * Keeps a star count from 0 to 3 and shows a progress percentage split across two digit labels.
 * Star icons are shown or hidden one at a time as stars change. StarCollected opens the stars
 * panel on the first star, and Show reveals the panel only when stars are held. Start calls Reset
 * to clear the stars and show 0.
 */
using UnityEngine;

public class ScoreBoard : GUIElement
{
	//------------------------------------------------------------------------
	// Properties
	
	public int 			numStars;
	
	// UI Elements
	public GUIElement	starsPanel;
	public GUIElement 	firstStar;
	public GUIElement 	secondStar;
	public GUIElement 	thirdStar;
	public UILabel 		centiLabel;
	public UILabel 		milliLabel;
	
	//------------------------------------------------------------------------
	// Constructors
	
	// Use this for initialization
	void Start()
	{
		Reset();
	}
	
	//------------------------------------------------------------------------
	// Setup Methods
	
	public void Reset()
	{
		numStars = 0;
		
		firstStar.Hide();
		secondStar.Hide();
		thirdStar.Hide();
		
		HideStarsPanel();
		
		SetProgressPercentage( 0 );
	}
	
	public override void Show ()
	{
		base.Show();

		if( numStars > 0 )
		{
			starsPanel.Show();
		}
	}
	
	public override void Hide ()
	{
		base.Hide();
		starsPanel.Hide();
	}
	
	public void ToggleStarsPanel( bool show )
	{
		if ( show )
		{
			ShowStarsPanel();
		}
		else
		{
			HideStarsPanel();
		}
	}
	
	public void ShowStarsPanel()
	{
		if( !hidden )
		{
			starsPanel.Show();
		}
	}
	
	public void HideStarsPanel()
	{
		starsPanel.Hide();
	}
	
	//-----------------------------------------------------------------------
	// Public Methods
	
	public void StarLost()
	{
		numStars --;
		// Clamped at 0, so losing a star with none held keeps the count at 0 and hides the first
		// star again.
		numStars = Mathf.Max( numStars, 0 );
		
		if( numStars == 0 ) 
			HideStarsPanel();
		
		switch( numStars )
		{
			case 0:
				firstStar.Hide();
				break;
			case 1:
				secondStar.Hide();
				break;
			case 2:
				thirdStar.Hide();
				break;
			default:
				break;
		}
	}
	
	public void StarCollected()
	{	
		// This is checked before the increment so the panel opens only on the first star.
		if ( numStars == 0 ) ShowStarsPanel();
		
		numStars ++;
		numStars = Mathf.Min( numStars, 3 );
		
		switch( numStars )
		{
			case 1:
				firstStar.Show();
				break;
			case 2:
				secondStar.Show();
				break;
			case 3:
				thirdStar.Show();
				break;
			default:
				break;
		}
	}
	
	public void SetProgressPercentage( int progressPercent )
	{
		// Example: 47 gives tens 4 and ones 7; 5 gives an empty tens label and 5; anything over
		// 100 becomes 100, shown as "10" and "0".
		int percent = Mathf.Min( progressPercent, 100 );
		
		int tens;
		int ones;
		
        ones = percent % 10;
        
		tens = percent / 10;
	
		
		this.centiLabel.text = tens > 0 ? string.Empty + tens : string.Empty;
		this.milliLabel.text = string.Empty + ones;
	}
}
