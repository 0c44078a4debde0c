/*
 * Drives the in-game HUD as a small state machine. SetUIState shows or hides the pause button,
 * banner board, score boards, game menu and info text for each UIState, and it ignores a request
 * for the state already current. Game events such as game over, level complete, stars and records
 * update the child widgets and then switch state. Menu buttons call UIBridge to pause, resume,
 * restart, advance or leave the level. Resuming waits for a countdown whose completion callback is
 * added on each press and removed when it fires.
 */
using System.Collections;
using UnityEngine;
 
public class UIController : MonoBehaviour {
	public enum UIState {
		Hidden,
		Playing,
		Paused,
		Countdown,
		Done,
		DoneEndless,
		PausedEndless
	}
	
	public enum ActionAfterInterstitial {
		Retry,
		Next
	}

	/// <summary>
	/// Starts as Hidden, so the SetUIState(Hidden) call in Start returns at once; HideAllChildren
	/// is what actually hides the widgets at startup.
	/// </summary>
	private UIState currentState = UIState.Hidden;
	private ActionAfterInterstitial actionAfterInterstitial;
	
	private bool interstitialReady;
	
	public ScoreBoard scoreBoard;
	public ScoreBoardEndless scoreBoardEndless;
	public PauseButton pauseButton;
	public CurrentRecord currentRecord;
	public BannerBoard bannerBoard;
	public GameMenu gameMenu;
	public ResumeCountdown resumeGameCountdown;
	
	public InfoText infoText;
	
	public GUIElement	leftTouchSpot;
	public GUIElement  rightTouchSpot;
	
	private void Start () {
		loadInterstitialAd();
		
		// Cap the frame rate at 60.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		HideAllChildren();
		
		SetUIState(UIState.Hidden);
	}
	
	private void loadInterstitialAd()
	{
		if (!PurchaseManager.HasRemovedAds()){
			interstitialReady = false;
		}
	}
	
	//called from ios native code on receive interstitial 
	public void OnReceiveAdInterstitial()
	{
		interstitialReady = true;
	}
	
	private void HideAllChildren(){
		foreach (GUIElement element in GetComponentsInChildren<GUIElement>())
			element.Hide();
	}
	
	private IEnumerator DelayedStart () {
		// Waits 0.3 s before entering Playing, which shows the pause button and score boards.
		yield return new WaitForSeconds(0.3f);
		
		SetUIState(UIState.Playing);
	}
	
	public void Show(){
		StartCoroutine(DelayedStart());
	}
	
	public void Hide(){
		SetUIState(UIState.Hidden);
	}	
	
	public void PauseIfPlaying (){
		// These guards keep a repeated call from pausing an already paused game or resuming one
		// that is not paused.
		if (currentState == UIState.Playing)
			PausePressed();
	}
	
	public void ResumeIfPaused (){
		if (currentState == UIState.Paused)
			ResumePressed();
	}
	
	public void ShowLevelInfo(World w, Level l){
	}
	
	public void GameOver(bool nextLevelLocked){
		// GameOver and LevelCompleted differ only in the completion flag passed to the menu and in
		// whether the stars panel is hidden or shown after the switch to Done.
		gameMenu.SetDone(false, nextLevelLocked);
		currentRecord.SetRecord(UIBridge.GetRecordInCurrentLevel());
		
		SetUIState(UIState.Done);
		
		scoreBoard.HideStarsPanel();
	}
	
	public void LevelCompleted(bool nextLevelLocked){
		gameMenu.SetDone(true, nextLevelLocked);
		currentRecord.SetRecord(UIBridge.GetRecordInCurrentLevel());

		SetUIState(UIState.Done);
		
		
		scoreBoard.ShowStarsPanel();
	}

	public void SetProgressPercentage(int progressPercentage){
		scoreBoard.SetProgressPercentage(progressPercentage);
	}
	
	public void StarCollected (){
		scoreBoard.StarCollected();
	}
	
	public void StarLost(){
		scoreBoard.StarLost();
	}
	
	public void NewAchievement(){
		bannerBoard.SetState(BannerBoard.BannerState.NewAchievement);
	}
	
	public void NewRecord(){
		bannerBoard.SetState(BannerBoard.BannerState.NewRecord);
	}
	
	public void ShowInfoText (string text){
		infoText.ShowText(text);
	}
	
	public void ShowInfoText (string text, float duration){
		infoText.ShowText(text, duration);
	}

	public void ShowLeftTouchSpot(bool show){
		// Showing activates the spot's object before calling Show. Hiding leaves the object active
		// and also hides the info text.
		if(show) {
			leftTouchSpot.gameObject.SetActive(show);
		} else {
			infoText.Hide();
		}
		
		leftTouchSpot.Show(show);
	}
	
	public void ShowRightTouchSpot(bool show){
		if(show)
			rightTouchSpot.gameObject.SetActive(show);
		rightTouchSpot.Show(show);
	}
	
	
	
	void ResumeCountdownComplete(){
		// Removes itself first, so each ResumePressed adds exactly one subscription and each
		// completed countdown removes one.
		resumeGameCountdown.OnCompletionDelegate -= ResumeCountdownComplete;
		
		UIBridge.ResumeGame();
		SetUIState(UIState.Playing);
	}
	
	public void ResumePressed(){
		hideBannerAd();
		
		resumeGameCountdown.OnCompletionDelegate += ResumeCountdownComplete;
		resumeGameCountdown.Show();
		// Countdown keeps the score boards up and the menu hidden. The game resumes only in
		// ResumeCountdownComplete.
		SetUIState(UIState.Countdown);
	}
	
	public void PausePressed(){
		showBannerAd();
		
		// Pauses the game before the menu is set to its paused layout and the record is refreshed.
		UIBridge.PauseGame();
		gameMenu.SetPaused();
		currentRecord.SetRecord(UIBridge.GetRecordInCurrentLevel());
		SetUIState(UIState.Paused);
	}
	
	public void showBannerAd()
	{
		if(!PurchaseManager.HasRemovedAds()){

		}
	}
	
	public void hideBannerAd()
	{
	}
	
	
	public void RetryPressed(){
		if (UIBridge.ShouldShowAdvertisementOnRetry() && Random.Range(0,1) == 1) {
			actionAfterInterstitial = ActionAfterInterstitial.Retry;
			SetUIState(UIState.Hidden);

			// Music drops to a quarter while the ads screen is up. OnTiredOfAdsDismissed restores
			// it to full volume.
			SoundManager.SetMusicVolume(0.25f);

			bool spawningUIAdsControllerRightNow = false;
			if(Random.Range(0, 1) == 1 && !spawningUIAdsControllerRightNow) {

			}else{
				// Subscribes before Show, so dismissal leads to OnTiredOfAdsDismissed, which
				// unsubscribes and retries with no delay.
				UIAdsController.OnDismiss += OnTiredOfAdsDismissed;
				UIAdsController.Show();
			}
		} else {
			RetryLevel(true);
		}
	}

	private void OnTiredOfAdsDismissed() {
		SoundManager.SetMusicVolume(1.0f);
		UIAdsController.OnDismiss -= OnTiredOfAdsDismissed;

		RetryLevel(false);
	}

	public void RetryTutorial() {
		//shouldn't show ad on retry tutorial
		RetryLevel(true);
	}

	private void RetryLevel(bool withDelay) {
		// With a delay, it waits two menu hide animations; for example, a 0.25 s duration gives
		// 0.5 s. Otherwise it waits 0.01 s.
		float delay = withDelay ? gameMenu.MenuHideAnimationDuration*2 : 0.01f;
		StartCoroutine(UIBridge.RestartGameLevelAfterDelay(delay));
		// The score board is reset and the banner goes back to Record before the UI hides for the
		// restart.
		scoreBoard.Reset();
		bannerBoard.SetState(BannerBoard.BannerState.Record);
		SetUIState(UIState.Hidden);
	}

	public void OnDismissScreenInterstitial(){
		SoundManager.SetMusicVolume(1.0f);

		// actionAfterInterstitial, set before the UI was hidden, decides whether dismissal moves
		// on or retries.
		if(actionAfterInterstitial == ActionAfterInterstitial.Next) {
			NextLevel(false);
		} else if(actionAfterInterstitial == ActionAfterInterstitial.Retry) {
			RetryLevel(false);
		}
	}
	
	public void MainMenuPressed(){
		showBannerAd();

		CamTarget.showIntro = true;
		float delay = 0;
		
		StartCoroutine(UIBridge.ExitToMainMenuAfterDelay(delay));
		// The delay is 0 here, so the exit coroutine starts and the UI state is left unchanged.
		if (delay > 0)
			SetUIState(UIState.Hidden);
	}
	
	public void NextLevelPressed(){
		hideBannerAd();

		if (UIBridge.ShouldSHowAdvertisementOnNextLevel()){
			actionAfterInterstitial = ActionAfterInterstitial.Next;
			// The UI hides and waits; OnDismissScreenInterstitial then calls NextLevel because
			// actionAfterInterstitial is Next.
			SetUIState(UIState.Hidden);
		} else {
			NextLevel(false);
		}
	}

	private void NextLevel(bool withDelay) {
		CamTarget.showIntro = true;

		float delay = withDelay ? gameMenu.MenuHideAnimationDuration*2 : 0.01f;

		StartCoroutine(UIBridge.LoadNextLevelAfterDelay(delay));
		// Only the delayed path hides the UI; with no delay the state is left as it is.
		if (withDelay)
			SetUIState(UIState.Hidden);
	}
	
	public void AchievementsPressed(){
		string[] achievements = UIBridge.GetAchievements();
		bool[] achievementAccomplishments = UIBridge.GetAchievementAccomplishments();
		UICurtainController.Instance.ShowLevelAchievements(achievements, achievementAccomplishments);
	}
	
	public void SetUIState(UIState state){
		// The early return means a repeated request never calls Show or Hide on the widgets twice.
		if (currentState == state) return;
		
		Debug.Log("UIController going from " + currentState + " to " + state);
		
		currentState = state;
		
		switch (state){
			case (UIState.Hidden):
				pauseButton.Hide();
				bannerBoard.Hide();
				scoreBoard.Hide();
				scoreBoardEndless.Hide();
				gameMenu.Hide();
				break;
			case (UIState.Playing):
				pauseButton.Show();
				bannerBoard.Hide();
				scoreBoard.Show();
				scoreBoardEndless.Show();
				gameMenu.Hide();
				break;
			case (UIState.Paused):
				pauseButton.Hide();
				bannerBoard.Show();
				scoreBoard.Show();
				scoreBoardEndless.Show();
				gameMenu.Show();
				infoText.Hide();
				break;
			case (UIState.PausedEndless):
				pauseButton.Hide();
				bannerBoard.Show();
				scoreBoard.Show();
				scoreBoardEndless.Show();
				gameMenu.ShowWithoutAchievements();
				infoText.Hide();
				break;
			case (UIState.Countdown):
				pauseButton.Hide();
				bannerBoard.Hide();
				scoreBoard.Show();
				scoreBoardEndless.Show();
				gameMenu.Hide();
				infoText.Hide();
				break;
			case (UIState.Done):
				pauseButton.Hide();
				// Done leaves scoreBoardEndless in whatever state it was in, and opens the game
				// menu with Show(true).
				bannerBoard.Show();
				scoreBoard.Show();
				
				gameMenu.Show(true);
				infoText.Hide();
				break;
			case (UIState.DoneEndless):
				pauseButton.Hide();
				bannerBoard.Show();
				scoreBoard.Show();
				scoreBoardEndless.Show();
				gameMenu.ShowWithoutAchievements();
				infoText.Hide();
				break;
		}
	}
}
