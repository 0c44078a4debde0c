// Stand-in for UnityEngine.GameObject, Transform and RectTransform (Unity engine; not available here): components, activation with OnEnable/OnDisable, a parent/child hierarchy (rotation is not applied to child positions).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		// asset: taken out of the scene by Host.MakePrefab; keep: DontDestroyOnLoad.
		[NonSerialized] internal bool active = true, asset, keep;

		public GameObject(string name) : this(name, false) { Engine.AddComponent(this, typeof(Transform)); }

		// For Instantiate, which copies the Transform itself.
		internal GameObject(string name, bool bare)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !asset && !destroyed && ActiveChain(); } }

		// Active itself and through its parents, wherever it lives.
		internal bool ActiveChain()
		{
			Transform p = transform.parentT;
			return active && (p == null || p.go.ActiveChain());
		}

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.go.Subtree())
					yield return g;
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			foreach (GameObject g in Subtree())
				foreach (Component c in g.components.ToArray())
					Engine.Wake(c);
		}

		/// <summary>
		/// Matches the bare name only; Unity's GameObject.Find also takes a path of names joined by
		/// slashes, which here matches only an object whose own name is that whole string.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			Collect(list, false, false);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			if (includeInactive || ActiveChain()) Collect(list, true, includeInactive);
			return list.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parentT)
				if (t.go.ActiveChain())
					foreach (Component c in t.go.components)
						if (c is T found) return found;
			return default(T);
		}

		void Collect<T>(List<T> list, bool children, bool includeInactive)
		{
			foreach (Component c in components)
				if (c is T t) list.Add(t);
			if (!children) return;
			foreach (Transform child in transform.children)
				if (includeInactive || child.go.active) child.go.Collect(list, true, includeInactive);
		}
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;

		// Setting keeps the local position.
		public Transform parent { get { return parentT; } set { Engine.SetParent(this, value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform root { get { return parentT == null ? this : parentT.root; } }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.position + Vector3.Scale(parentT.lossyScale, localPos); }
			set { localPos = parentT == null ? value : Vector3.Scale(Inverse(parentT.lossyScale), value - parentT.position); }
		}

		public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		// Turns about an axis of its own space.
		public void Rotate(Vector3 axis, float angle)
		{
			Vector3 a = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h);
			localRot = localRot * new Quaternion(a.x * s, a.y * s, a.z * s, Mathf.Cos(h));
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get { return Matrix4x4.Scale(Inverse(lossyScale)) * Matrix4x4.Rotate(Quaternion.Inverse(rotation)) * Matrix4x4.Translate(-position); }
		}

		static Vector3 Inverse(Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
		}
	}

	public class RectTransform : Transform
	{
		// Kept as localPosition x/y.
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPos.x, localPos.y); }
			set { localPos = new Vector3(value.x, value.y, localPos.z); }
		}
	}
}
