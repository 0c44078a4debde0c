/*
 * Two-state switch whose on flag drives a colour tween and a position tween found in its children.
 */
using UnityEngine;

[AddComponentMenu("NinjaTwinz/UI/Toggle")]
public class Toggle : MonoBehaviour
{
	public UILabel topLabel;
	public UILabel bottomLabel;

	bool on;

	public bool IsOn()
	{
		return this.on;
	}

	public void SetOn(bool on)
	{
		this.on = on;
		Animate();
	}

	public void SetText(string text)
	{
		topLabel.text = text;
		bottomLabel.text = text;
	}

	public void Toggled()
	{
		on = !on;
		Animate();
	}

	/// <summary>
	/// On plays both tweens in reverse and off plays them forward; if either tween is missing, no
	/// animation runs, but the flag has still changed.
	/// </summary>
	private void Animate()
	{
		TweenColor colorTween = GetComponentInChildren<TweenColor>();
		TweenPosition posTween = GetComponentInChildren<TweenPosition>();

		if(colorTween == null || posTween == null)
			return;

		if(IsOn())
		{
			colorTween.PlayReverse();
			posTween.PlayReverse();
		}
		else
		{
			colorTween.PlayForward();
			posTween.PlayForward();
		}
	}

}
