using UnityEngine;
using System.Collections;

/**
* Makes sure blocking occurs if any of the that naughty
* curtain are present.
*/
public class UICurtainController : MonoBehaviour 
{
	//------------------------------------------------------------------------
	// Properties
	
	public static event CurtainDismissedDelegate OnCurtainDismissed;
	
	// GUI Elements
	public GUIElement	inputBlocker;
	public GameObject	shop;
	public GameObject 	achievements;
	public GameObject 	about;
	public GameObject	locked;
	public GameObject	settings;
	
	//------------------------------------------------------------------------
	// Public Methods
	
	public static UICurtainController Instance
	{
		get {
			// Looks up the controller in the loaded scene on every access and builds one from the
			// resource prefab only when none exists, so callers never get null unless the prefab
			// is missing.
			UICurtainController instance = FindObjectOfType<UICurtainController>();
			if( instance == null )
			{
				var instanceGameObject 	= ( GameObject )Instantiate( Resources.Load( "UICurtainControllerPrefab" ) );
				instanceGameObject.name	= "UICurtainController";
				instance 				= instanceGameObject.GetComponent<UICurtainController>();
			}
			return instance;
		}
		
	}
	
	//------------------------------------------------------------------------
	// Unity Methods
	
	void OnEnable()
	{
		// The blocker starts switched off and hidden so it only catches input while a curtain is
		// up.
		inputBlocker.gameObject.SetActive( false );
		inputBlocker.Hide();
	}
	
	//------------------------------------------------------------------------
	// Utility Methods
	
	void ShowInputBlocker()
	{
		// The object must be active before Show, since a tween on an inactive object does not
		// play.
		inputBlocker.gameObject.SetActive( true );
		inputBlocker.Show();
	}
	
	/// <summary>
	/// Only hides the blocker; it stays active so the hide animation can finish.
	/// </summary>
	void HideInputBlocker()
	{
		inputBlocker.Hide();
	}
	
	/**
	* Takes the given gameobject that should have the curtain_component attached
	* to it and shows it to the user.
	*/
	void ShowCurtain( GameObject go )
	{
		// The blocker goes up first, so input behind the panel is caught from the first frame.
		ShowInputBlocker();
		go.gameObject.SetActive( true );
		go.GetComponent<GUIElement>().Show();
	}
	
	
	/**
	* Takes the given gameobject that should have the curtain_component attached
	* to it and hides it from the user.
	*/
	void HideCurtain( GameObject go )
	{
		// The panel stays active after hiding so its tween can run out; OnCurtainDismissed fires
		// at once, not when the animation ends.
		HideInputBlocker();
		go.GetComponent<GUIElement>().Hide();
		
		if( OnCurtainDismissed != null )
		{
			OnCurtainDismissed();
		}
	}
	
	IEnumerator HideAndShowAsync( GameObject hide, GameObject show )
	{
		HideCurtain( hide );
		// Waits for the outgoing panel's slide to finish before the next panel comes in, so the
		// two never overlap; the hidden panel needs a TweenPosition.
		yield return new WaitForSeconds( hide.GetComponent<TweenPosition>().duration );
		
		ShowCurtain( show );
	}
	
	//------------------------------------------------------------------------
	// Achievement Curtain
	
	public void ShowLevelAchievements( Level level )
	{
		achievements.GetComponent<AchievementsCurtain>().SetAchievements( level.levelAchievements.GetAchievementTexts(), level.savedAchievements );
		ShowCurtain( achievements );
	}
	
	/// <summary>
	/// Used when the achievements come from the game logic as parallel arrays instead of a Level.
	/// </summary>
	public void ShowLevelAchievements( string[] texts, bool[] achievements )
	{
		this.achievements.GetComponent<AchievementsCurtain>().SetAchievements( texts, achievements );
		ShowCurtain( this.achievements );
	}
	
	public void HideLevelAchievements()
	{
		HideCurtain( achievements );
	}
	
	//------------------------------------------------------------------------
	// Shop Curtain
	
	/**
	* Sets up the shopping curtain.
	*
	*/
	public void ShowShop()
	{
		ShowCurtain( shop );
	}
	
	public void HideShop()
	{
		HideCurtain( shop );
	}
	
	//------------------------------------------------------------------------
	// About Curtain
	
	/**
	* Sets up the about curtain.
	*
	*/
	public void ShowAbout()
	{
		ShowCurtain( about );
	}
	
	public void HideAbout()
	{
		HideCurtain( about );
	}
	
	//------------------------------------------------------------------------
	// Locked Curtain
	
	public void ShowLocked( Level lockedLevel )
	{
		locked.GetComponent<LockedCurtain>().SetLevel( lockedLevel );
		ShowCurtain( locked );
	}
	
	public void ShowLocked( World lockedWorld )
	{
		locked.GetComponent<LockedCurtain>().SetWorld( lockedWorld );
		ShowCurtain( locked );
	}
	
	public void HideLocked()
	{
		HideCurtain( locked );
	}
	
	public void HideLockedAndShowShop()
	{
		// Run as a coroutine because the shop must wait out the locked panel's hide tween.
		StartCoroutine( HideAndShowAsync( locked, shop ) );
	}
	
	//------------------------------------------------------------------------
	// Settings Curtain
	
	public void ShowSettings()
	{
		ShowCurtain( settings );
	}
	
	public void HideSettings()
	{
		HideCurtain( settings );
	}
}
