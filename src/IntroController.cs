/*
 * Sets up the menu scene. It turns vsync off and targets 60 fps. It then either reveals the intro
 * background or, if the intro already ran, goes straight to the root menu.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NinjaTwinz/Controllers/IntroController")]
public class IntroController : MonoBehaviour {

	/// <summary>
	/// Static, so it keeps its value across scene reloads and the intro background shows only once
	/// per run.
	/// </summary>
	public static bool introShown = false;
	public UIMainMenuController menuController;

	public GUIElement bgElement;

	// Use this for initialization
	void Start () {
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		if (introShown) {
			bgElement.gameObject.SetActive(false);
			OnIntroComplete();
		}
		else {
			StartCoroutine(WaitAndRun());
		}
	}

	IEnumerator WaitAndRun() {
		// The background is shown one frame after Start.
		yield return new WaitForEndOfFrame();
		bgElement.Show();
	}

	public void OnIntroComplete() {
		introShown = true;
		ShowMainMenu();
	}

	private void ShowMainMenu() {
		menuController.ShowRootMenu();
	}
}
