/*
 * Base class for menu canvases. Showing and hiding set the show flag and enable or disable the
 * Canvas, and Update accumulates showTime or hideTime, which NewUITweener children read to
 * animate. Subclasses hook into onShowingCanvas and onHidingCanvas.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class CanvasController : MonoBehaviour {
	public bool showTransition = false;
	public bool hideTransition = false;

	public bool show = false;

	[HideInInspector]
	public float showTime = 0;
	public float showDelay = 0;
	[HideInInspector]
	public float hideTime = 0;

	/// <summary>
	/// Seconds after hiding when Update disables the canvas; 0 leaves that to hideCanvas. Tweeners
	/// raise it to their own hideTime in Awake.
	/// </summary>
	public float canvasDisableOnHideTime = 0;

	public Canvas canvas;
	protected Animator animator;

	// Use this for initialization
	void Awake() {
		canvas = GetComponent<Canvas>();
		animator = GetComponent<Animator>();
		if(show) {
			showCanvas(showTransition);
			showAnimation();
		} else {
			canvas.enabled = false;
		}
	}

	public void showAnimation() {
		if(animator != null) {
			canvas.enabled = true;
			animator.SetBool("show", true);
		}
	}

	public void hideAnimation() {
		if(animator != null) {
			animator.SetBool("show", false);
		}
	}

	public void showCanvas(bool transition = false) {
		showTime = 0;
		show = true;
		canvas.enabled = true;
		showTransition = transition;
		onShowingCanvas();
	}
	protected virtual void onShowingCanvas() { }

	public void hideCanvas(bool transition = false) {
		hideTime = 0;
		show = false;
		hideTransition = transition;
		// Kept enabled only for a transition, so tweeners can animate the hide before Update turns
		// the canvas off.
		canvas.enabled = hideTransition;
		onHidingCanvas();
	}
	protected virtual void onHidingCanvas() { }

	// Update is called once per frame
	void Update () {
		if(show) {
			canvas.enabled = true;

			showTime += Time.deltaTime;
		} else {
			hideTime += Time.deltaTime;
			if(canvasDisableOnHideTime > 0 && hideTime >= canvasDisableOnHideTime) {
				canvas.enabled = false;
			}
		}
	}
}
