/*
 * Plays scene transitions, either a circular scale fade or a full-screen alpha fade, fading out
 * before loading a scene or fading in after one loads. The static entry points store type,
 * direction and target scene on an instance found in the scene or created from a prefab.
 * PerformTransition then dispatches to one of four coroutines. The instance survives scene loads,
 * so it can finish work after a load begins.
 */
using UnityEngine;
using System.Collections;

/**
* Attached to UIGUI for easy access and creation of scene transition effects. (Fade in / Fade out)
*/

public class UITransitionController : MonoBehaviour
{
	//------------------------------------------------------------------------
	// Properties
	
	public GameObject fullScreenFade;
	
	public GameObject circularScreenFade;
	
	/// <summary>
	/// Set only by FadeOutAndLoadScene; a fade-in leaves the previous value in place.
	/// </summary>
	private string sceneToTransitionTo;
	
	private TransitionType transitionType;
	
	private TransitionDirection transitionDirection;
	
	//------------------------------------------------------------------------
	// Public Methods
	
	public static void FadeOutAndLoadScene( string scene, TransitionType transitionType = TransitionType.CircularFade )
	{
		// Each Instance access searches again, so these lines write to the same object only while
		// exactly that one exists.
		Instance.transitionType			= transitionType;
		Instance.sceneToTransitionTo 	= scene;
		Instance.transitionDirection 	= TransitionDirection.FadeOut;
		
		Instance.PerformTransition();
	}
	
	public static void FadeIn( TransitionType transitionType )
	{
		Instance.transitionType			= transitionType;
		Instance.transitionDirection	= TransitionDirection.FadeIn;
		
		Instance.PerformTransition();
	}
	
	private static UITransitionController Instance
	{
		get {
			// Only when no instance is found is the prefab loaded from Resources and instantiated.
			UITransitionController instance = FindObjectOfType<UITransitionController>();
			if( instance == null )
			{
				var instanceGameObject 	= ( GameObject )Instantiate( Resources.Load( "UITransitionControllerPrefab" ) );
				instanceGameObject.name	= "UITransitionController";
				instance 				= instanceGameObject.GetComponent<UITransitionController>();
			}
			return instance;
		} 
	}
	
	//------------------------------------------------------------------------
	// Unity Methods
	
	void Start()
	{
		fullScreenFade.gameObject.SetActive( false );
		// Both overlays start inactive, with their tweens played in reverse toward the start
		// values that PlayForward later departs from.
		fullScreenFade.GetComponent<TweenAlpha>().PlayReverse();
		
		circularScreenFade.gameObject.SetActive( false );
		circularScreenFade.GetComponent<TweenScale>().PlayReverse();
	}
	
	void Awake()
	{
		// PerformFullScreenTransitionOut relies on this to deactivate the overlay after
		// LoadLevelAsync completes in the new scene.
		DontDestroyOnLoad( gameObject );
	}
	
	//------------------------------------------------------------------------
	// Utility Methods
	
	void PerformTransition()
	{
		switch( transitionDirection )
		{
			case TransitionDirection.FadeOut:
			PerformTransitionOut();
			break;

			case TransitionDirection.FadeIn:
			PerformTransitionIn();
			break;
		}
	}
	
	void PerformTransitionOut()
	{
		switch( transitionType )
		{
			case TransitionType.CircularFade:
			StartCoroutine( PerformCircularScreenTransitionOut() );
			break;
			
			case TransitionType.FullScreenFade:
			StartCoroutine( PerformFullScreenTransitionOut() );
			break;
		}
	}
	
	void PerformTransitionIn()
	{
		switch( transitionType )
		{
			case TransitionType.CircularFade:
			StartCoroutine( PerformCircularScreenTransitionIn() );
			break;
			
			case TransitionType.FullScreenFade:
			StartCoroutine( PerformFullScreenTransitionIn() );
			break;
		}
	}
	
	IEnumerator PerformFullScreenTransitionOut()
	{
		fullScreenFade.SetActive( true );
		fullScreenFade.GetComponent<TweenAlpha>().PlayForward();
		
		yield return new WaitForEndOfFrame();
		
		// Waits the alpha tween's full duration so the screen is covered before the load starts.
		yield return new WaitForSeconds( fullScreenFade.GetComponent<TweenAlpha>().duration );
		
		yield return new WaitForEndOfFrame();
		
		// The overlay is turned off once the async load has finished.
		yield return Application.LoadLevelAsync( sceneToTransitionTo );
		
		fullScreenFade.SetActive( false );
	}
	
	IEnumerator PerformFullScreenTransitionIn()
	{
		// A 0.1-second pause and a frame pass before the overlay begins fading away.
		yield return new WaitForSeconds( 0.1f );
		
		yield return new WaitForEndOfFrame();
		
		fullScreenFade.SetActive( true );
		fullScreenFade.GetComponent<TweenAlpha>().PlayReverse();
		
		yield return new WaitForEndOfFrame();
		
		yield return new WaitForSeconds( fullScreenFade.GetComponent<TweenAlpha>().duration );
		
		fullScreenFade.SetActive( false );
	}
	
	IEnumerator PerformCircularScreenTransitionOut()
	{
		circularScreenFade.SetActive( true );
		circularScreenFade.GetComponent<TweenScale>().PlayForward();
	
		yield return new WaitForSeconds( circularScreenFade.GetComponent<TweenScale>().duration );
		
		yield return new WaitForEndOfFrame();
		
		// After the circle closes, a full-screen fade is chained on top. Example: with a
		// 0.5-second scale and a 0.3-second alpha tween, LoadLevel runs after about 0.8 seconds
		// plus two frames.
		fullScreenFade.SetActive( true );
		fullScreenFade.GetComponent<TweenAlpha>().PlayForward();
		
		yield return new WaitForSeconds( fullScreenFade.GetComponent<TweenAlpha>().duration );
		
		yield return new WaitForEndOfFrame();
		
		Application.LoadLevel( sceneToTransitionTo );
	}
	
	IEnumerator PerformCircularScreenTransitionIn()
	{
		// Both overlays are activated together, matching the end state of the circular fade-out,
		// which leaves both on; reversing both reveals the scene.
		fullScreenFade.SetActive( true );
		circularScreenFade.SetActive( true );
		
		yield return new WaitForSeconds( 0.1f );
		
		yield return new WaitForEndOfFrame();
		
		fullScreenFade.GetComponent<TweenAlpha>().PlayReverse();
		circularScreenFade.GetComponent<TweenScale>().PlayReverse();
		
		// Both overlays are turned off after the scale tween's duration alone.
		yield return new WaitForSeconds( circularScreenFade.GetComponent<TweenScale>().duration );
		
		yield return new WaitForEndOfFrame();
		
		circularScreenFade.SetActive( false );
		fullScreenFade.SetActive( false );
	}
	
	//------------------------------------------------------------------------
	// Nested Types / Enumerations
	
	public enum TransitionType
	{
		FullScreenFade,
		CircularFade
	}
	
	public enum TransitionDirection
	{
		FadeOut,
		FadeIn
	}
}
