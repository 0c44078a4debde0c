/*
 * Drives the main menu through states kept on a stack, each showing or hiding the logos, buttons
 * and panel. Button handlers are ignored until the Root state enables interaction. Start moves to
 * LevelSelect and a staged swap to the world select root, and closing settings returns to the
 * state beneath.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("NinjaTwinz/Controllers/GameMenuController")]
public class UIMainMenuController : MonoBehaviour {

	public enum MenuState { Intro, Root, LevelSelect, Settings, About }

	/// <summary>
	/// Static, but recreated in each Awake, which runs before OnEnable pushes Root.
	/// </summary>
	private static Stack<int> stateStack;

	public GameMenuButton cancelButton;
	public GameMenuButton settingsButton;
	public GameMenuButton startButton;
	public GameMenuButton socialButton;
	public GameMenuButton shopButton;

	public GUIElement gameLogo;
	public GUIElement daltaraLogo;

	public MainMenuPanel mainMenuPanel;

	private bool userInteractionEnabled = false;

	void Awake () {
		stateStack = new Stack<int>();
	}

	void OnEnable () {
		// Re-enabling this root after the world select screen applies Root again, because the
		// stack top is then LevelSelect.
		ShowRootMenu();
	}

	void Start () {
		// The menu music receives the negated tutorial preference.
		SoundManager.PlayMenuMusic(!PrefsManager.getBoolPrefValue("pref_tutorial_enabled"));
		SoundManager.PlayGong();
	}

	public void ShowRootMenu() {
		SetMenuState(MenuState.Root);
	}

	public void OpenSettingsPressed() {
		if (userInteractionEnabled == false) {
			return;
		}
		SetMenuState(MenuState.Settings);
	}

	public void CloseSettingsPressed() {
		if (userInteractionEnabled == false) {
			return;
		}
		SetPreviousState();
	}

	public void StartButtonPressed() {
		if (userInteractionEnabled == false) {
			return;
		}
		SetMenuState(MenuState.LevelSelect);
		StartCoroutine(GoToWorldSelect());
	}

	public void SocialButtonPressed() {
		if (userInteractionEnabled == false) {
			return;
		}
	}

	private IEnumerator GoToWorldSelect() {
		// The world select root is activated after 0.1 s and this root deactivated 0.3 s later, so
		// both are active briefly.
		yield return new WaitForSeconds(0.1f);
		UIManager.GetWorldSelectRoot().gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		UIManager.GetMainMenuRoot().gameObject.SetActive(false);
	}

	private void SetMenuState( MenuState newState ) {
		Debug.Log("new=" + newState);
		// A state equal to the stack top is ignored and not pushed again.
		if (stateStack.Count > 0 && (int) newState == stateStack.Peek()) {
			return;
		}

		switch (newState) {
		case MenuState.Intro:
			daltaraLogo.Hide();
			cancelButton.Hide();
			settingsButton.Hide();
			mainMenuPanel.Hide();
			gameLogo.Show();
			break;
		case MenuState.Root:
			// Only Root enables input and only LevelSelect disables it; the other states keep the
			// current value.
			userInteractionEnabled = true;
			daltaraLogo.Show();
			cancelButton.Hide();
			settingsButton.Show();
			mainMenuPanel.Show();
			startButton.Show();
			gameLogo.Show();
			break;
		case MenuState.Settings:
			daltaraLogo.Hide();
			cancelButton.Show();
			settingsButton.Hide();
			mainMenuPanel.Hide();
			gameLogo.Show();
			break;
		case MenuState.LevelSelect:
			userInteractionEnabled = false;
			daltaraLogo.Hide();
			cancelButton.Hide();
			settingsButton.Hide();
			mainMenuPanel.Hide();
			startButton.Hide();
			gameLogo.Hide();
			break;
		}
		stateStack.Push((int) newState);
	}

	private void SetPreviousState() {
		// Pops the current state, then pops the one below and re-applies it, which pushes it back,
		// so [Root, Settings] ends as [Root]. This needs two entries, since Stack.Pop throws on an
		// empty stack.
		stateStack.Pop();
		SetMenuState((MenuState) stateStack.Pop());
	}
}
