// Stand-in for the Unity engine's player loop (Unity engine; not available here): object registry, message calls by name, the frame loop, scene loads, destroys, Instantiate copies and trigger contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		// Live scene objects and their components, in creation order.
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, List<Object>> resources = new Dictionary<string, List<Object>>();
		internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		internal static string pendingScene;

		static readonly List<Component> pending = new List<Component>();
		static readonly List<Object> toDestroy = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
		static int building;
		static bool dirty;

		// ---- messages

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			for (Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (parameters < 0 || m.GetParameters().Length == parameters)) return m;
			return null;
		}

		internal static void Send(Component c, string name, object arg = null)
		{
			int n = arg == null ? 0 : 1;
			if (!messages.TryGetValue((c.GetType(), name, n), out MethodInfo m))
				messages[(c.GetType(), name, n)] = m = FindMethod(c.GetType(), name, n);
			if (m == null) return;
			object result = null;
			try { result = m.Invoke(c, arg == null ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, null);
		}

		internal static void Report(Exception e)
		{
			Host.Exceptions.Add(e);
			string at = (e.StackTrace ?? "").Trim().Split('\n')[0].Trim();
			Host.Print("log", e.GetType().FullName + ": " + e.Message + " " + at);
		}

		// ---- lifetime

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (typeof(RectTransform).IsAssignableFrom(type) && go.components.Count > 0)
				return go.transform is RectTransform ? go.transform : ReplaceTransform(go, (Transform)Create(type));
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(r.m_Type0) == null) AddComponent(go, r.m_Type0);
			var c = (Component)Create(type);
			c.go = go;
			go.components.Add(c);
			if (go.asset) return c;
			components.Add(c);
			if (building > 0) { c.isDeferred = true; pending.Add(c); }
			else Wake(c);
			return c;
		}

		static Transform ReplaceTransform(GameObject go, Transform t)
		{
			Transform old = go.transform;
			t.go = go;
			t.localPos = old.localPos; t.localRot = old.localRot; t.localScl = old.localScl;
			t.parentT = old.parentT;
			t.children = old.children;
			foreach (Transform child in t.children) child.parentT = t;
			if (t.parentT != null) t.parentT.children[t.parentT.children.IndexOf(old)] = t;
			go.components[0] = t;
			int i = components.IndexOf(old);
			if (i >= 0) components[i] = t;
			old.destroyed = true;
			return t;
		}

		// Awake once when first active, then OnEnable/OnDisable as the behaviour's state says.
		internal static void Wake(Component c)
		{
			if (!c.wasAwoken && !c.isDeferred && !c.destroyed && c.go.activeInHierarchy)
			{
				c.wasAwoken = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b) Refresh(b);
		}

		internal static void Refresh(Behaviour b, bool dying = false)
		{
			bool on = !dying && b.wasAwoken && !b.destroyed && b.enabled && b.go.activeInHierarchy;
			if (on == b.isLive) return;
			b.isLive = on;
			Send(b, on ? "OnEnable" : "OnDisable");
			if (!on && b is MonoBehaviour mb && (dying || !mb.go.activeInHierarchy)) StopCoroutines(mb, null);
		}

		// Objects made while a build runs wake (Awake, OnEnable) together when it ends, in creation order.
		internal static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0) return;
			Component[] list = pending.ToArray();
			pending.Clear();
			foreach (Component c in list) c.isDeferred = false;
			foreach (Component c in list) Wake(c);
		}

		internal static GameObject MakePrefab(GameObject go)
		{
			SetParent(go.transform, null);
			foreach (GameObject g in go.Subtree())
			{
				g.asset = true;
				foreach (Component c in g.components)
				{
					pending.Remove(c);
					if (c is Behaviour b) b.isLive = false;
					if (c is MonoBehaviour mb) StopCoroutines(mb, null);
				}
			}
			objects.RemoveAll(g => g.asset);
			components.RemoveAll(c => c.go.asset);
			return go;
		}

		internal static void SetParent(Transform t, Transform parent)
		{
			// Only the links change here: localPos stays as it was, so a reparented object moves
			// with its new parent, unlike Unity's Transform.parent setter, which keeps the world
			// position.
			if (t.parentT == parent) return;
			if (t.parentT != null) t.parentT.children.Remove(t);
			t.parentT = parent;
			if (parent != null) parent.children.Add(t);
			foreach (GameObject g in t.go.Subtree())
				foreach (Component c in g.components.ToArray())
					Wake(c);
		}

		internal static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.go;
			// The keep mark goes on the root of whatever object is passed, unlike Unity, where
			// DontDestroyOnLoad on a non-root GameObject only logs a warning and keeps nothing.
			if (go != null) go.transform.root.go.keep = true;
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		/// <summary>
		/// No OnDestroy message is sent here, unlike Unity, which calls OnDestroy on each destroyed
		/// behaviour that had been awoken; only OnDisable goes out, through Refresh.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			dirty = true;
			if (obj is GameObject go)
			{
				var all = new List<GameObject>(go.Subtree());
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is Behaviour b) Refresh(b, true);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
			}
			else if (obj is Component c)
			{
				// A Transform is silently left in place, while Unity refuses with a logged error;
				// destroy the whole GameObject instead.
				if (c is Transform) return;
				if (c is Behaviour b) Refresh(b, true);
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void FlushDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object[] list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		static void Compact()
		{
			if (!dirty) return;
			dirty = false;
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		internal static Array FindAll(Type type)
		{
			Compact();
			var found = new List<Object>();
			if (type.IsAssignableFrom(typeof(GameObject)))
				foreach (GameObject g in objects)
					if (g.activeInHierarchy) found.Add(g);
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed && c.go.activeInHierarchy) found.Add(c);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return result;
		}

		// Removes everything without messages (Host.Reset).
		internal static void Clear()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear(); components.Clear(); pending.Clear(); toDestroy.Clear(); coroutines.Clear();
			touching.Clear(); asyncLoads.Clear();
			pendingScene = null;
			building = 0;
		}

		// ---- Instantiate: copies the hierarchy with its components; references into it point to the copies.

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? (original as Component)?.go;
			if (source == null)
			{
				var copy = (Object)Create(original.GetType());
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var made = new List<Component>();
			GameObject root = Clone(source, null, map, made);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			components.AddRange(made);
			if (building > 0)
				foreach (Component c in made) { c.isDeferred = true; pending.Add(c); }
			else
				foreach (Component c in made) Wake(c);
			return map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			var g = new GameObject(source.name, true);
			g.active = source.active;
			map[source] = g;
			foreach (Component c in source.components)
			{
				var copy = (Component)Create(c.GetType());
				copy.go = g;
				g.components.Add(copy);
				map[c] = copy;
				made.Add(copy);
			}
			g.transform.parentT = parent;
			if (parent != null) parent.children.Add(g.transform);
			foreach (Transform child in source.transform.children)
				Clone(child.go, g.transform, map, made);
			return g;
		}

		internal static object Create(Type type)
		{
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor != null) return ctor.Invoke(null);
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		static readonly object Skip = new object();

		// Copies what Unity would serialise: public and [SerializeField] fields, and the stand-in's own state.
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && t.Assembly != typeof(Object).Assembly) continue;
					object value = CopyValue(f.GetValue(from), map, depth);
					if (value != Skip) f.SetValue(to, value);
				}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			Type t = value.GetType();
			// Value types are copied whole, private fields and non-[Serializable] structs
			// included, whereas Unity's Instantiate carries over only what its serializer keeps.
			if (t.IsValueType || value is string) return value;
			if (value is AnimationCurve curve) return new AnimationCurve(curve.keys);
			if (value is Delegate || depth >= 7) return Skip;
			if (value is Array a && a.Rank == 1)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), map, depth + 1);
					if (e != Skip) n.SetValue(e, i);
				}
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)value)
				{
					object x = CopyValue(e, map, depth + 1);
					n.Add(x == Skip ? null : x);
				}
				return n;
			}
			bool serializable = t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
			if (!serializable && t.Assembly != typeof(Object).Assembly) return Skip;
			object item = Create(t);
			CopyFields(value, item, map, depth + 1);
			return item;
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be wasStarted because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(owner, routine, methodName);
			coroutines.Add(co);
			co.Step();
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && (methodName == null || co.methodName == methodName)) co.done = true;
		}

		static void RunCoroutines(int phase)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) co.done = true;
				else if (co.Ready(phase)) co.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- scenes

		internal static bool KnownScene(string name)
		{
			if (name != null && scenes.ContainsKey(name)) return true;
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return false;
		}

		internal static void LoadScene(string name)
		{
			if (!KnownScene(name)) return;
			FlushDestroys();
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parentT == null && !g.keep) DestroyNow(g);
			Compact();
			Host.SceneName = name;
			Host.Print("scene", name);
			Build(scenes[name]);
		}

		static void Loads()
		{
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
			foreach (AsyncOperation op in asyncLoads.ToArray())
			{
				if (!op.allowSceneActivation) continue;
				asyncLoads.Remove(op);
				LoadScene(op.scene);
				op.isDone = true;
				break;
			}
		}

		// ---- the frame

		internal static void Frame()
		{
			Time.frames++;
			Time.real += Host.FrameTime;
			Time.delta = Host.FrameTime * Time.timeScale;
			Time.now += Time.delta;
			Loads();
			StartAll();
			// Unlike Unity, nothing caps the frame's time by a maximum delta, so a long
			// Host.FrameTime runs every fixed step it spans within one frame.
			while (Time.fixedDeltaTime > 0 && Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6)
			{
				Time.fixedNow += Time.fixedDeltaTime;
				Time.inFixed = true;
				try
				{
					CallAll("FixedUpdate");
					Triggers();
					RunCoroutines(Coroutine.Fixed);
				}
				finally { Time.inFixed = false; }
			}
			StartAll();
			CallAll("Update");
			RunCoroutines(Coroutine.Update);
			foreach (Component c in components.ToArray())
				if (c is Animator a && a.isLive) a.Tick(Time.deltaTime * a.speed);
			CallAll("LateUpdate");
			Host.GuiTexts.Clear();
			CallAll("OnGUI");
			RunCoroutines(Coroutine.EndOfFrame);
			FlushDestroys();
			Loads();
			Host.Touches.Clear();
			Host.KeysUp.Clear();
			Host.PressGui = null;
		}

		static void StartAll()
		{
			Compact();
			foreach (Component c in components.ToArray())
				if (c is Behaviour b && b.isLive && !b.wasStarted)
				{
					b.wasStarted = true;
					Send(b, "Start");
				}
		}

		static void CallAll(string message)
		{
			Compact();
			foreach (Component c in components.ToArray())
				if (c is Behaviour b && b.isLive && b.wasStarted) Send(b, message);
		}

		// Box overlap in x and y among active colliders; enter/exit go to every behaviour of both objects.
		static void Triggers()
		{
			var list = new List<Collider>();
			foreach (Component c in components)
				if (c is Collider k && k.enabled && !k.destroyed && k.go.activeInHierarchy) list.Add(k);
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < list.Count; i++)
				for (int j = i + 1; j < list.Count; j++)
					if (list[i].Overlaps(list[j]))
					{
						var pair = (list[i], list[j]);
						now.Add(pair);
						if (!touching.Contains(pair)) Contact(pair, "OnTriggerEnter");
					}
			foreach (var pair in touching)
				if (!now.Contains(pair) && list.Contains(pair.Item1) && list.Contains(pair.Item2)) Contact(pair, "OnTriggerExit");
			touching = now;
		}

		static void Contact((Collider, Collider) pair, string message)
		{
			foreach (Component c in pair.Item1.go.components.ToArray())
				if (c is Behaviour && c.wasAwoken) Send(c, message, pair.Item2);
			foreach (Component c in pair.Item2.go.components.ToArray())
				if (c is Behaviour && c.wasAwoken) Send(c, message, pair.Item1);
		}
	}
}
