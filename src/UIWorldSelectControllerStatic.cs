/*
 * Runs the world select screen. Two world items and a more item start stacked at a centre marker
 * and fan out to the left, lower-centre and right markers while the title and back button slide
 * in. Tapping an unlocked world records it as selected, flags the return path and swaps roots. On
 * the next enable the worlds container slides back down instead of fanning out again. Back
 * retracts everything and returns to the main menu root, and userInteractionEnabled blocks taps
 * and back while screens change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIWorldSelectControllerStatic : MonoBehaviour {

	public GameMenuButton shopButton;

	public GameObject leftPos;
	public GameObject centerPos;
	public GameObject rightPos;
	public GameObject centerUpPos;
	public GameObject centerDownPos;
	public GameObject labelUpPos;

	public WorldItemStatic world1;
	public WorldItemStatic world2;
	public GUIElement wantMore;

	public GameObject titleLabel;
	public GameObject backButton;
	public GameObject worldsContainer;
	public GameObject labelContainer;

	/// <summary>
	/// Starting scale for the three items and the from value of their scale tweens.
	/// </summary>
	private Vector3 initialScale = new Vector3(0.65f, 0.65f, 0.65f);

	private Vector3 titlePosition;

	/// <summary>
	/// Set by WorldTapped and consumed by the next Show, which picks the return animation and
	/// clears the flag.
	/// </summary>
	public bool returningFromLevelSelect = false;

	private bool userInteractionEnabled = false;

	void Start() {

		initialScale = new Vector3(0.65f, 0.65f, 0.65f);

		// All three items begin at the centre marker at reduced scale.
		world1.transform.position = centerPos.transform.position;
		world1.transform.localScale = initialScale;
		world2.transform.position = centerPos.transform.position;
		world2.transform.localScale = initialScale;
		wantMore.transform.position = centerPos.transform.position;
		wantMore.transform.localScale = initialScale;

		titlePosition = titleLabel.transform.position;
	}

	public void Show() {
			// The shop button follows PurchaseManager.itemsAvailable each time the screen is
			// shown.
			shopButton.SetEnabled(PurchaseManager.itemsAvailable);
			// Reassigns worlds 1 and 2 from WorldsManager on every show.
			UpdateWorlds();
			if (returningFromLevelSelect) {
				StartCoroutine(AnimateFromLevelSelect());
				returningFromLevelSelect = false;
			} else {
				ShowWorlds();

				StartCoroutine(ShowNavigationBar());
			// A fresh entry enables input at once, while the return path waits for
			// AnimateFromLevelSelect.
			userInteractionEnabled = true;
			}
	}
		

		private void UpdateWorlds() {
			world1.SetWorld(WorldsManager.Instance.GetWorld(1));
			world2.SetWorld(WorldsManager.Instance.GetWorld(2));
		}


		/// <summary>
		/// Each activation of this object re-runs Show.
		/// </summary>
		private void OnEnable() {
			Show();
		}

		/// <summary>
		/// Slides the worlds container from the centre marker to the upper-centre one and fades the
		/// back button out; the label container follows 0.1 s later.
		/// </summary>
		public IEnumerator AnimateToLevelSelect() {
			worldsContainer.GetComponent<TweenPosition>().from = centerPos.transform.localPosition;
			worldsContainer.GetComponent<TweenPosition>().to = centerUpPos.transform.localPosition;
			worldsContainer.GetComponent<TweenPosition>().PlayForward();
			backButton.GetComponent<TweenAlpha>().PlayReverse();
			yield return new WaitForSeconds(0.1f);
			labelContainer.GetComponent<TweenPosition>().PlayForward();
		}

		/// <summary>
		/// Reverse of AnimateToLevelSelect: the label goes first, then after 0.1 s the container
		/// slides back and the back button fades in. Input resumes 0.4 s after that.
		/// </summary>
		private IEnumerator AnimateFromLevelSelect() {
			labelContainer.GetComponent<TweenPosition>().PlayReverse();
			yield return new WaitForSeconds(0.1f);
			worldsContainer.GetComponent<TweenPosition>().from = centerPos.transform.localPosition;
			worldsContainer.GetComponent<TweenPosition>().to = centerUpPos.transform.localPosition;
			worldsContainer.GetComponent<TweenPosition>().PlayReverse();
			backButton.GetComponent<TweenAlpha>().PlayForward();
			yield return new WaitForSeconds(0.4f);
			userInteractionEnabled = true;
		}

		private void ShowWorlds()  {
			FindObjectOfType<GUIPanel>().Show();

			// Each item's tween runs from the centre marker to its own marker: world1 to left,
			// world2 to lower centre, wantMore to right.
			world1.GetComponent<TweenPosition>().from = centerPos.transform.localPosition;
			world1.GetComponent<TweenPosition>().to = leftPos.transform.localPosition;
			world1.GetComponent<TweenPosition>().PlayForward();
			world1.GetComponent<TweenScale>().from = initialScale;
			world1.GetComponent<TweenScale>().PlayForward();

			world2.GetComponent<TweenPosition>().from = centerPos.transform.localPosition;
			world2.GetComponent<TweenPosition>().to = centerDownPos.transform.localPosition;
			world2.GetComponent<TweenPosition>().PlayForward();
			world2.GetComponent<TweenScale>().from = initialScale;
			world2.GetComponent<TweenScale>().PlayForward();

			wantMore.GetComponent<TweenPosition>().from = centerPos.transform.localPosition;
			wantMore.GetComponent<TweenPosition>().to = rightPos.transform.localPosition;
			wantMore.GetComponent<TweenPosition>().PlayForward();
			wantMore.GetComponent<TweenScale>().from = initialScale;
			wantMore.GetComponent<TweenScale>().PlayForward();
		}
			
		private void HideWorlds()  {
			FindObjectOfType<GUIPanel>().Hide();

			world1.GetComponent<TweenPosition>().from = centerPos.transform.localPosition;
			world1.GetComponent<TweenPosition>().to = leftPos.transform.localPosition;
			// Delays are cleared on world1 and wantMore so their reverse starts at once.
			world1.GetComponent<TweenPosition>().delay = 0;
			world1.GetComponent<TweenPosition>().PlayReverse();
			world1.GetComponent<TweenScale>().from = initialScale;
			world1.GetComponent<TweenScale>().delay = 0;
			world1.GetComponent<TweenScale>().PlayReverse();

			world2.GetComponent<TweenPosition>().from = centerPos.transform.localPosition;
			world2.GetComponent<TweenPosition>().to = centerDownPos.transform.localPosition;
			world2.GetComponent<TweenPosition>().PlayReverse();
			world2.GetComponent<TweenScale>().from = initialScale;
			world2.GetComponent<TweenScale>().PlayReverse();

			wantMore.GetComponent<TweenPosition>().from = centerPos.transform.localPosition;
			wantMore.GetComponent<TweenPosition>().to = rightPos.transform.localPosition;
			wantMore.GetComponent<TweenPosition>().delay = 0;
			wantMore.GetComponent<TweenPosition>().PlayReverse();
			wantMore.GetComponent<TweenScale>().from = initialScale;
			wantMore.GetComponent<TweenScale>().delay = 0;
			wantMore.GetComponent<TweenScale>().PlayReverse();
		}
			
		/// <summary>
		/// The back button starts 0.15 s after the title; HideNavigationBar plays the same tweens
		/// reversed in the opposite order.
		/// </summary>
		private IEnumerator ShowNavigationBar()  {
			titleLabel.GetComponent<TweenPosition>().PlayForward();
			titleLabel.GetComponent<TweenAlpha>().PlayForward();

			yield return new WaitForSeconds(0.15f);

			backButton.SetActive(true);
			backButton.GetComponent<TweenPosition>().PlayForward();
			backButton.GetComponent<TweenAlpha>().PlayForward();
		}

		private IEnumerator HideNavigationBar()  {
			backButton.GetComponent<TweenPosition>().PlayReverse();
			backButton.GetComponent<TweenAlpha>().PlayReverse();

			yield return new WaitForSeconds(0.15f);
			titleLabel.GetComponent<TweenPosition>().PlayReverse();
			titleLabel.GetComponent<TweenAlpha>().PlayReverse();
		}
			
		public void WorldTapped(World w) {
			if (userInteractionEnabled == false) {
				return;
			}
			// A locked world only opens the curtain and leaves input enabled.
			if (w.IsLocked()) {
				UICurtainController.Instance.ShowLocked(w);
			}
			else {
				userInteractionEnabled = false;
				returningFromLevelSelect = true;
				// UILevelSelectControllerDynamic builds only this world's view when selectedWorld
				// is set.
				WorldsManager.Instance.selectedWorld = w;
				StartCoroutine(GoToSelectedWorld());
			}
		}

		private IEnumerator GoToSelectedWorld()  {
			// The level select root is activated first and this root deactivated 0.3 s later, so
			// both show during the change.
			UIManager.GetLevelSelectRoot().gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			UIManager.GetWorldSelectRoot().gameObject.SetActive(false);
		}


		public void BackPressed() {
			if (userInteractionEnabled == false) {
				return;
			}
			StartCoroutine(GoToMainMenu());
		}

		/// <summary>
		/// The main menu root appears 0.15 s after the retract starts, and this root is deactivated
		/// 0.2 s later.
		/// </summary>
		private IEnumerator GoToMainMenu()  {
			HideWorlds();
			StartCoroutine(HideNavigationBar());
			yield return new WaitForSeconds(0.15f);
			UIManager.GetMainMenuRoot().gameObject.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			UIManager.GetWorldSelectRoot().gameObject.SetActive(false);
		}
}
