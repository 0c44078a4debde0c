/*
 * Base class for UI tweeners. It finds the CanvasController on this object or a parent, and showT
 * and hideT turn that controller's elapsed showTime or hideTime into an eased fraction that
 * subclasses lerp with. In Awake it raises the controller's canvasDisableOnHideTime to its own
 * hideTime, so the canvas stays enabled until this hide finishes.
 */
using UnityEngine;

public class NewUITweener : MonoBehaviour {
	public enum Easing {
		CustomCurve,
		Linear,

		EaseInQuad,
		EaseOutQuad,
		EaseInOutQuad,

		EaseInCubic,
		EaseOutCubic,
		EaseInOutCubic,

		EaseInQuart,
		EaseOutQuart,
		EaseInOutQuart
	}

	protected CanvasController cc;
	
	public Easing revealEasing = Easing.CustomCurve;
	public Easing hideEasing = Easing.CustomCurve;

	public float revealTime = 1f;
	/// <summary>
	/// Durations in seconds, unlike the controller's hideTime, which is elapsed time.
	/// </summary>
	public float hideTime = 1f;

	public AnimationCurve customShowCurve = AnimationCurve.Linear(0,0,1,1);
	public AnimationCurve customHideCurve = AnimationCurve.Linear(0,0,1,1);

	// Use this for initialization
	void Awake () {
		cc = GetComponentInParent<CanvasController>();
		if(cc == null) {
			Debug.LogWarning("No CanvasController parent on UITweener!");
		}
		cc.canvasDisableOnHideTime = Mathf.Max(cc.canvasDisableOnHideTime, hideTime);
	}
	
	public float LerpUnclamped(float from, float to, float t) {
		return (1-t) * from + t * to;
	}

	protected float easeT(float t, Easing easing) {
		// Custom curves get t unclamped and are chosen by the controller's show flag, not by the
		// easing argument. All other easings clamp t to 0..1, and Linear falls through to the
		// default.
		if(easing == Easing.CustomCurve) {
			if(cc.show) {
				return customShowCurve.Evaluate(t);
			} else {
				return customHideCurve.Evaluate(t);
			}
		}
		
		t = Mathf.Clamp(t, 0 ,1f);

		switch(easing) {
			case Easing.EaseInQuad: return easeInQuad(t);
			case Easing.EaseOutQuad: return easeOutQuad(t);
			case Easing.EaseInOutQuad: return easeInOutQuad(t);
			case Easing.EaseInCubic: return easeInCubic(t);
			case Easing.EaseOutCubic: return easeOutCubic(t);
			case Easing.EaseInOutCubic: return easeInOutCubic(t);
			case Easing.EaseInQuart: return easeInQuart(t);
			case Easing.EaseOutQuart: return easeOutQuart(t);
			case Easing.EaseInOutQuart: return easeInOutQuart(t);

			default: return t;
		}
	}

	protected float easeInQuad(float t) {
		return t*t;
	}

	protected float easeOutQuad(float t) {
		return t*(2-t);
	}

	protected float easeInOutQuad(float t) {
		return t<.5f ? 2*t*t : -1+(4-2*t)*t;
	}

	protected float easeInCubic(float t) {
		return t*t*t;
	}

	protected float easeOutCubic(float t) {
		t--;
		return t*t*t+1;
	}

	protected float easeInOutCubic(float t) {
		return t<.5f ? 4*t*t*t : (t-1)*(2*t-2)*(2*t-2)+1;
	}

	protected float easeInQuart(float t) {
		return t*t*t*t;
	}

	protected float easeOutQuart(float t) {
		t--;
		return 1-t*t*t*t;
	}

	protected float easeInOutQuart(float t) {
		return t<.5f ? 8*t*t*t*t : 1-8*(t-1)*(t-1)*(t-1)*(t-1);
	}

	public float showT() {
		// Example: showTime 0.75, showDelay 0.25 and revealTime 1 give 0.5, which EaseInQuad turns
		// into 0.25; t stays 0 until the delay ends.
		return easeT(Mathf.Max(0f, (cc.showTime - cc.showDelay))/revealTime, revealEasing);
	}

	public float hideT() {
		return easeT((cc.hideTime)/hideTime, hideEasing);
	}
}
