/*
 * Shows and hides a pause or end-of-round overlay made of a text label, a background and a set of
 * buttons, all together. SetPaused or SetDone picks which main button, resume or next, the
 * following Show reveals. Start takes the fade duration from the element's alpha tween and then
 * hides everything, so the menu begins hidden.
 */
using UnityEngine;

public class GameMenu : GUIElement {

	public GUIElement background;
	public UILabel mainTextLabel;
	public GameMenuButton resumeButton;
	public GameMenuButton nextButton;
	[HideInInspector]
	public GameMenuButton currentMainButton;
	public GameMenuButton mainMenuButton;
	public GameMenuButton achievmentsButton;
	public GameMenuButton retryButton;
	
	public float MenuHideAnimationDuration;
	
	private void Awake()
	{
		// This runs before Start calls Hide, so HideButtons already has a main button to hide.
		currentMainButton = resumeButton;
	}
	private void Start () 
	{
		// Any value set in the inspector is replaced here by the tween's duration.
		MenuHideAnimationDuration = GetTweenAlpha().duration;
		Hide();
	}
	
	public void ShowWithoutAchievements()
	{
		base.Show();
		ShowMainText();
		ShowButtons(false);
		background.Show();
	}
	
	public override void Show ()
	{
		base.Show();
		ShowMainText();
		ShowButtons(true);
		background.Show();
	}
	
	public override void Hide ()
	{
		base.Hide();
		HideMainText();
		HideButtons();
		background.Hide();
	}
	
	public void SetPaused()
	{
		SetMainText(LocalizationManager.GetString("Pause"));
		resumeButton.gameObject.SetActive(true); 
		nextButton.gameObject.SetActive(false); 
		// Resume is activated but kept hidden. It appears when ShowButtons runs with it as
		// currentMainButton.
		resumeButton.Hide();
		currentMainButton = resumeButton;
	}
	
	public void SetDone(bool victory, bool nextLevelLocked)
	{
		SetMainText(LocalizationManager.GetString(victory ? "Victory" : "GameOver"));
		resumeButton.gameObject.SetActive(false); 
		nextButton.gameObject.SetActive(victory);
		// The enabled state is set even on defeat, when nextButton is inactive.
		nextButton.SetEnabled(!nextLevelLocked); 
		currentMainButton = nextButton;
	}
	
	private void ShowMainText()
	{
		mainTextLabel.GetComponent<TweenScale>().PlayForward();
		mainTextLabel.GetComponent<TweenAlpha>().PlayForward();
	}
		
	private void HideMainText()
	{
		mainTextLabel.GetComponent<TweenScale>().PlayReverse();
		mainTextLabel.GetComponent<TweenAlpha>().PlayReverse();
	}
	
	public void SetMainText(string text)
	{
		mainTextLabel.text = text;
	}
	
	public void updateAchievmentsButton()
	{
		int accomplishedCount = UIBridge.GetNumAchievementsAccomplished();
		// The sprite name comes from the count, so 3 accomplished gives "achieve3@2x". A sprite
		// must exist for each count that can occur.
		achievmentsButton.GetComponent<UIButton>().normalSprite = "achieve"+ accomplishedCount + "@2x";
	}
	
	public void ShowButtons(bool showAchievementsButton)
	{
		updateAchievmentsButton();
		if(currentMainButton != null) currentMainButton.Show();
		mainMenuButton.Show();
		achievmentsButton.Show(showAchievementsButton);
		retryButton.Show();
	}
	
	public void HideButtons()
	{
		if(currentMainButton != null) currentMainButton.Hide();
		mainMenuButton.Hide();
		achievmentsButton.Hide();
		retryButton.Hide();
	}

}
