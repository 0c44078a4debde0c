/*
 * Base class for animated UI widgets. Showing or hiding sets the hidden flag, then plays the
 * alpha, scale and position tweens forward to show or in reverse to hide. Each animation step
 * looks up its tween on the same GameObject and does nothing when none is found, so subclasses can
 * carry any subset of the three tweens. Only tweens in group 0 are driven, which leaves tweens in
 * other groups alone.
 */
using UnityEngine;

public class GUIElement : MonoBehaviour
{
	/// <summary>
	/// Starts false, so the first ToggleShow call hides the element even if Show was never called.
	/// </summary>
	protected bool hidden = false;

	public virtual void ToggleShow()
	{
		if(hidden) Show();
		else Hide();
	}

	public virtual void Show(bool show)
	{
		if(show) Show();
		else Hide();
	}

	public virtual void Show()
	{
		hidden = false;
		FadeIn();
		ScaleIn();
		MoveIn();
	}

	public virtual void Hide()
	{
		hidden = true;
		FadeOut();
		ScaleOut();
		MoveOut();
	}

	public virtual void MoveIn()
	{
		TweenPosition pos = GetTweenPosition();

		if(pos != null)
		{
			pos.PlayForward();
		}
	}
	
	public virtual void MoveOut()
	{
		TweenPosition pos = GetTweenPosition();

		if(pos != null)
		{
			pos.PlayReverse();
		}
	}

	public virtual void ScaleIn()
	{
		TweenScale scale = GetTweenScale();
		
		if(scale != null)
		{
			scale.PlayForward();
		}
	}

	public virtual void ScaleOut()
	{
		TweenScale scale = GetTweenScale();
		
		if(scale != null)
		{
			scale.PlayReverse();
		}
	}

	public virtual void FadeIn()
	{
		TweenAlpha alpha = GetTweenAlpha();

		if(alpha != null)
		{
			alpha.PlayForward();
		}
	}
	
	public virtual void FadeOut()
	{
		TweenAlpha alpha = GetTweenAlpha();
		
		if(alpha != null)
		{
			alpha.PlayReverse();
		}
	}

	/// <summary>
	/// Returns the first TweenAlpha on this object whose tweenGroup is 0, or null if none matches;
	/// the position and scale getters follow the same rule.
	/// </summary>
	protected TweenAlpha GetTweenAlpha()
	{
		TweenAlpha[] alphaAnimations = GetComponents<TweenAlpha>();
		foreach(TweenAlpha alphaAnimation in alphaAnimations)
		{
			if(alphaAnimation.tweenGroup == 0)
			{
				return alphaAnimation;
			}
		}
		return null;
	}

	protected TweenPosition GetTweenPosition()
	{
		TweenPosition[] positionAnimations = GetComponents<TweenPosition>();
		foreach(TweenPosition positionAnimation in positionAnimations)
		{
			if(positionAnimation.tweenGroup == 0)
			{
				return positionAnimation;
			}
		}
		return null;
	}

	protected TweenScale GetTweenScale()
	{
		TweenScale[] scaleAnimations = GetComponents<TweenScale>();
		foreach(TweenScale scaleAnimation in scaleAnimations)
		{
			if(scaleAnimation.tweenGroup == 0)
			{
				return scaleAnimation;
			}
		}
		return null;
	}
}
