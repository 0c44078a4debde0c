/*
 * Switches a banner between three mutually exclusive elements: the record, a new record, or a new
 * achievement. It does this by activating exactly one of their GameObjects, while Show and Hide
 * pass through to all three elements at once. Start puts the banner in the Record state.
 */
using UnityEngine;

public class BannerBoard : MonoBehaviour 
{
	//------------------------------------------------------------------------
	// Properties
	
	public GUIElement record;
	public GUIElement newRecord;
	public GUIElement newAchievement;
	
	public BannerState currentState;
	
	//------------------------------------------------------------------------
	// Unity Methods
	
	void Start()
	{
		SetState( BannerState.Record );
	}
	
	//------------------------------------------------------------------------
	// Public Methods
	
	public void Show()
	{
		// Show and Hide reach every element, including inactive ones, so which element is actually
		// visible is decided only by SetState.
		record.Show();
		newRecord.Show();
		newAchievement.Show();
	}
	
	public void Hide()
	{
		record.Hide();
		newRecord.Hide();
		newAchievement.Hide();
	}
	
	public void SetState( BannerState state )
	{
		// A value outside the three cases leaves every element's activation as it was.
		switch (state)
		{
			case BannerState.Record:
				record.gameObject.SetActive( true );
				newRecord.gameObject.SetActive( false );
				newAchievement.gameObject.SetActive( false );
			break;
			
			case BannerState.NewRecord:
				record.gameObject.SetActive( false );
				newRecord.gameObject.SetActive( true );
				newAchievement.gameObject.SetActive( false );
			break;
			
			case BannerState.NewAchievement:
				record.gameObject.SetActive( false );
				newRecord.gameObject.SetActive( false );
				newAchievement.gameObject.SetActive( true );
			break;
		}
	}

	//------------------------------------------------------------------------
	// Subclasses
	
	public enum BannerState 
	{
		Record,
		NewRecord,
		NewAchievement
	}
}
