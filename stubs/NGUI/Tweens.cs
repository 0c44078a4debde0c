// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenColor, TweenPosition, TweenScale, EventDelegate; NGUI plug-in, not available here):
// each runs from `from` (factor 0) to `to` (factor 1) over `duration` seconds of game time, after `delay`, while enabled.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback for a tween's end; a one-shot one is dropped after it has run once.</summary>
public class EventDelegate
{
	public delegate void Callback();

	private Callback callback;
	private bool oneShot;

	public static void Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		list.Add(new EventDelegate { callback = callback, oneShot = oneShot });
	}

	/// <summary>Runs each callback of the list, keeping only those that are not one-shot.</summary>
	internal static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
		{
			if (d.oneShot) list.Remove(d);
			d.callback();
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public int tweenGroup = 0;
	/// <summary>Run when a Once tween reaches either end.</summary>
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float factor = 0f;
	private float direction = 1f;
	private bool started = false;
	private float startTime = 0f;

	/// <summary>Host side: how far the tween is, 0 = from, 1 = to.</summary>
	public float tweenFactor { get { return factor; } }

	public void PlayForward() { Play(1f); }
	public void PlayReverse() { Play(-1f); }

	private void Play(float dir)
	{
		direction = dir;
		enabled = true;
		Update();
	}

	/// <summary>The delay counts again each time the tween is switched on.</summary>
	void OnDisable() { started = false; }

	void Update()
	{
		if (!started)
		{
			started = true;
			startTime = Time.time + delay;
		}
		if (Time.time < startTime) return;

		factor += (duration > 0f ? Time.deltaTime / duration : 1f) * direction;
		if (style == Style.Loop)
		{
			if (factor > 1f) factor -= (float)System.Math.Floor(factor);
		}
		else if (style == Style.PingPong)
		{
			if (factor > 1f) { factor = 1f - (factor - (float)System.Math.Floor(factor)); direction = -direction; }
			else if (factor < 0f) { factor = -factor; factor -= (float)System.Math.Floor(factor); direction = -direction; }
		}

		if (style == Style.Once && (factor > 1f || factor < 0f))
		{
			factor = Mathf.Clamp01(factor);
			Sample(factor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else Sample(factor);
	}

	private void Sample(float f)
	{
		const float pi = Mathf.PI;
		if (method == Method.EaseIn) f = 1f - Mathf.Sin(0.5f * pi * (1f - f));
		else if (method == Method.EaseOut) f = Mathf.Sin(0.5f * pi * f);
		else if (method == Method.EaseInOut) f = f - Mathf.Sin(2f * pi * f) / (2f * pi);
		OnUpdate(f);
	}

	/// <summary>Applies the value at eased factor f.</summary>
	protected abstract void OnUpdate(float f);

	/// <summary>Adds (or reuses) a T on the object and starts it from the beginning, once, over `duration`.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.style = Style.Once;
		comp.duration = duration;
		comp.factor = 0f;
		comp.direction = 1f;
		comp.started = false;
		comp.enabled = true;
		return comp;
	}

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private float mValue = 1f;

	/// <summary>The alpha of the object's UIWidget (kept here when it has none, as on a panel).</summary>
	public float value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : mValue; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; mValue = value; }
	}

	protected override void OnUpdate(float f) { value = from + (to - from) * f; }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	private Color mValue = Color.white;

	/// <summary>The colour of the object's UIWidget (kept here when it has none).</summary>
	public Color value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : mValue; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; mValue = value; }
	}

	protected override void OnUpdate(float f)
	{
		value = Color.Lerp(from, to, f);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	public void SetEndToCurrentValue() { to = value; }

	protected override void OnUpdate(float f) { value = Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	/// <summary>Scales the object from its present scale to `scale` over `duration`.</summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		if (duration <= 0f)
		{
			comp.OnUpdate(1f);
			comp.enabled = false;
		}
		return comp;
	}

	protected override void OnUpdate(float f) { value = Lerp(from, to, f); }
}
