// Stand-in for NGUI's layout and scrolling (UIGrid, UITable, UIScrollView, UIDragScrollView, SpringPanel, NGUITools; NGUI plug-in, not available here).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, named as the prefab, at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}

	/// <summary>The object's direct children that are active, in hierarchy order.</summary>
	internal static List<Transform> ActiveChildren(Transform parent)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
			if (parent.GetChild(i).gameObject.activeSelf) list.Add(parent.GetChild(i));
		return list;
	}
}

public class UIGrid : MonoBehaviour
{
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>Puts the active children one cell apart in rows, wrapping after maxPerLine.</summary>
	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in NGUITools.ActiveChildren(transform))
		{
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;

	/// <summary>Lays the active children out left to right (wrapping after `columns`, 0 = one row), each cell as big as the
	/// largest UIWidget of its column and row, top-left aligned.</summary>
	public void Reposition()
	{
		List<Transform> children = NGUITools.ActiveChildren(transform);
		int cols = columns > 0 ? columns : Mathf.Max(children.Count, 1);
		float[] widths = new float[cols];
		float[] heights = new float[children.Count / cols + 1];
		for (int i = 0; i < children.Count; i++)
		{
			Vector2 size = Size(children[i]);
			widths[i % cols] = Mathf.Max(widths[i % cols], size.x);
			heights[i / cols] = Mathf.Max(heights[i / cols], size.y);
		}
		float x = 0f, y = 0f;
		for (int i = 0; i < children.Count; i++)
		{
			int c = i % cols;
			if (c == 0 && i > 0) { x = 0f; y -= heights[i / cols - 1] + padding.y * 2f; }
			Vector2 size = Size(children[i]);
			children[i].localPosition = new Vector3(x + padding.x + size.x * 0.5f, y - padding.y - size.y * 0.5f, children[i].localPosition.z);
			x += widths[c] + padding.x * 2f;
		}
	}

	private static Vector2 Size(Transform t)
	{
		UIWidget w = t.GetComponent<UIWidget>();
		return w != null ? w.localSize : Vector2.zero;
	}
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public float scrollWheelFactor = 0.25f;
	public OnDragNotification onDragFinished;
	private Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	/// <summary>Puts the content back where it started.</summary>
	public void ResetPosition()
	{
		transform.localPosition = startPosition;
	}

	/// <summary>A scroll-wheel step: moves the content sideways by delta * scrollWheelFactor * 100 units.</summary>
	public void Scroll(float delta)
	{
		float d = delta * scrollWheelFactor * 100f;
		transform.localPosition += new Vector3(d, 0f, 0f);
	}

	/// <summary>Host side: a finished drag of the content by `delta`, then onDragFinished, as a finger would do.</summary>
	public void Drag(Vector3 delta)
	{
		transform.localPosition += delta;
		if (onDragFinished != null) onDragFinished();
	}
}

public class UIDragScrollView : MonoBehaviour
{
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	/// <summary>Springs the object's local position to `pos`; `strength` is how fast (the gap shrinks by e^-strength a second).</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		float k = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		Vector3 after = before + (target - before) * k;
		if ((target - after).sqrMagnitude < 0.01f)
		{
			t.localPosition = target;
			enabled = false;
			if (onFinished != null) onFinished();
		}
		else t.localPosition = after;
	}
}
