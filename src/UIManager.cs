/*
 * Picks the active menu screen: the main menu the first time, and the world and level selects
 * after that, using a static flag that outlives scene reloads. The static getters return roots
 * from whichever UIManager FindObjectOfType finds.
 */
using UnityEngine;

public class UIManager : MonoBehaviour 
{
	//------------------------------------------------------------------------
	// Properties
	
	private static bool menuSeenBefore;
	
	public GameObject mainMenuRoot;
	public GameObject worldSelectRoot;
	public GameObject levelSelectRoot;
	
	//------------------------------------------------------------------------
	// Public Methods
	
	public static GameObject GetMainMenuRoot()
	{
		return FindObjectOfType<UIManager>().mainMenuRoot;
	}
	
	public static GameObject GetWorldSelectRoot()
	{
		return FindObjectOfType<UIManager>().worldSelectRoot;
	}
	
	public static GameObject GetLevelSelectRoot()
	{
		return FindObjectOfType<UIManager>().levelSelectRoot;
	}
	
	//------------------------------------------------------------------------
	// Unity Methods
	
	void Start ()
	{
		// OnEnable runs before Start, so on the first load the flag is still false when the roots
		// are activated.
		menuSeenBefore = true;
		UITransitionController.FadeIn( UITransitionController.TransitionType.CircularFade );
	}
	
	void OnEnable()
	{
		mainMenuRoot.gameObject.SetActive( !menuSeenBefore );
		worldSelectRoot.gameObject.SetActive( menuSeenBefore );
		levelSelectRoot.gameObject.SetActive( menuSeenBefore );
	}
}
