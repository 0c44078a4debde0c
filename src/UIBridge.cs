using UnityEngine;
using System.Collections;

// This class is used by the buttons within the UI to redirect calls to scorekeeper c# methods (fable js files)
// Button calls can only call methods of C# scripts, not JS ones.
public class UIBridge : MonoBehaviour 
{
	//----------------------------------------------------------------------------
	// Methods
	
	//----------------------------------------
	// Game Logic Send Methods
	
	public static void PauseGame()
	{
		// Each call is passed on unchanged to the game logic.
		Scorekeeping.pause();
	}
	
	public static void ResumeGame()
	{
		Scorekeeping.resume();
	}
	
	/// <summary>
	/// Coroutines; the caller must run them with StartCoroutine, and the action waits out the delay
	/// before it runs.
	/// </summary>
	public static IEnumerator RestartGameLevelAfterDelay( float delay )
	{
		yield return new WaitForSeconds( delay );
		
		Scorekeeping.Instance.reload( 0.0f );
	}
	
	public static IEnumerator ExitToMainMenuAfterDelay( float delay )
	{		
		yield return new WaitForSeconds( delay );

		Scorekeeping.Instance.menu( 0.0f );
	}
	
	public static IEnumerator LoadNextLevelAfterDelay( float delay )
	{
		yield return new WaitForSeconds( delay );
		
		Scorekeeping.Instance.nextLevel( 0.0f );
	}
	
	public static void LeftTouchSpotPressed()
	{
		Scorekeeping.leftTouchSpotPressed();
	}
	
	public static void RightTouchSpotPressed()
	{
		Scorekeeping.rightTouchSpotPressed();
	}
	
	public static string GetRecordInCurrentLevel()
	{
		return Scorekeeping.getRecordString();
	}
	
	public static Level GetCurrentLevel()
	{
		return Scorekeeping.currentLevel;
	}
	
	public static int GetNumAchievementsAccomplished()
	{
		return Scorekeeping.numberAchievementsAccomplished();
	}
	
	public static string[] GetAchievements()
	{
		return Scorekeeping.achievementTexts();
	}
	
	public static bool[] GetAchievementAccomplishments()
	{
		return Scorekeeping.achievementAccomplishments();
	}
	
	
	//----------------------------
	// Ad related calls
	
	public static void OnDismissScreenInterstitial()
	{
		Scorekeeping.uiController.OnDismissScreenInterstitial();
	}
	
	public static void OnReceiveAdInterstitial()
	{
		Scorekeeping.uiController.OnReceiveAdInterstitial();
	}
	
	public static bool ShouldShowAdvertisementOnRetry()
	{
		// conditions for initially being able to SHOW a banner ad are:
		
		// the user shouldnt have bought the ad pack
		// the user needs to have at least 40% progress percentage
		// the user should be on level higher than 1
		
		return !PurchaseManager.HasRemovedAds() && Scorekeeping.percent >= 40.0f  && UIBridge.GetCurrentLevel().levelNumber > 1;
	}
	
	public static bool ShouldSHowAdvertisementOnNextLevel()
	{
		// Always false, so no ad is shown on the next level.
		return false;
	}
}
