// Stand-in for Unity's player loop (no Unity counterpart class): the world of objects, message order, Invoke, coroutines, frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly Queue<Action> posted = new Queue<Action>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float due)> toDestroy = new List<(Object, float)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<Component> buildAdded;
		internal static bool inStep;

		class InvokeEntry { public MonoBehaviour target; public string method; public float due; }

		public static void Post(Action action) { lock (posted) posted.Enqueue(action); }

		public static GameObject Find(string name) { return GameObject.Find(name); }

		/// <summary>An object kept out of the scene, like a prefab asset: never woken, updated or found; Instantiate copies it in.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name, false);
			go.isPrefab = true;
			return go;
		}

		public static void Click(float x, float y) { Input.pendingClick = new Vector3(x, y, 0); }
		public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

		public static void Broadcast(string method, params object[] args)
		{
			if (args == null) args = new object[] { null };
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (Active(mb) && FindMethod(mb.GetType(), method, args.Length) != null) CallMessage(mb, method, args);
		}

		/// <summary>One frame: posted actions, Start, Update, Invokes, coroutines, destroys, a pending scene load.</summary>
		public static void Step(float deltaTime)
		{
			inStep = true;
			try
			{
				RunDestroys(); // those asked for between frames
				while (true)
				{
					Action a;
					lock (posted) { if (posted.Count == 0) break; a = posted.Dequeue(); }
					Guard(a);
				}
				Input.BeginFrame();
				Time.Advance(deltaTime);
				foreach (MonoBehaviour mb in LiveBehaviours())
					if (!mb.started && mb.awoken && Active(mb)) { mb.started = true; RunStart(mb); }
				// Only Update runs each frame. Unity also calls FixedUpdate and LateUpdate, which
				// this loop never calls.
				foreach (MonoBehaviour mb in LiveBehaviours())
					if (mb.started && Active(mb)) CallIfDefined(mb, "Update");
				RunInvokes();
				RunCoroutines();
				RunDestroys();
			}
			finally { inStep = false; Input.EndFrame(); }
			SceneManager.RunPendingLoad();
		}

		/// <summary>Everything goes: objects (kept ones too), posted actions, input, time, Invokes, coroutines, PlayerPrefs cache.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			roots.Clear();
			lock (posted) posted.Clear();
			invokes.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			buildAdded = null;
			inStep = false;
			Input.Reset();
			Time.Reset();
			PlayerPrefs.Reset();
			SceneManager.ResetState();
		}

		static bool Active(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		// ---- hierarchy ----
		internal static IEnumerable<GameObject> Walk(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToArray())
				foreach (GameObject g in Walk(c.gameObject)) yield return g;
		}
		internal static List<GameObject> AllObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject r in roots.ToArray())
				if (!r.destroyed) list.AddRange(Walk(r));
			return list;
		}
		static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
			return list;
		}

		// ---- messages ----
		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (buildAdded != null) { buildAdded.Add(c); return; }
			if (c.gameObject.activeInHierarchy) Wake(mb);
		}

		/// <summary>Awake of the not yet woken behaviours of a tree that is now active.</summary>
		internal static void AwakeTree(GameObject root)
		{
			if (buildAdded != null)
			{
				foreach (GameObject go in Walk(root)) buildAdded.AddRange(go.components);
				return;
			}
			foreach (GameObject go in Walk(root))
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed && !mb.awoken) Wake(mb);
		}
		internal static void DisableTree(GameObject root)
		{
			// Only coroutines stop here. Unity also calls OnDisable on each enabled behaviour of
			// the deactivated tree.
			coroutines.RemoveAll(co => co.owner.gameObject == null || !co.owner.gameObject.activeInHierarchy);
		}

		static void Wake(MonoBehaviour mb)
		{
			// Only Awake runs here. Unity calls OnEnable right after Awake on an enabled
			// behaviour, which this stub never does.
			mb.awoken = true;
			CallIfDefined(mb, "Awake");
		}

		static void RunStart(MonoBehaviour mb)
		{
			MethodInfo m = FindMethod(mb.GetType(), "Start", 0);
			if (m == null) return;
			object r = Guard(() => m.Invoke(mb, null));
			if (r is IEnumerator e) StartCoroutine(mb, e);
		}

		/// <summary>Runs the scene builder with Awake deferred, then wakes what it made in creation order.</summary>
		internal static void Build(Action builder)
		{
			buildAdded = new List<Component>();
			List<Component> added = buildAdded;
			try { Guard(builder); }
			finally { buildAdded = null; }
			foreach (Component c in added)
				if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
			RunDestroys(); // the load's frame ends: what Awake destroyed never starts
		}

		static MethodInfo FindMethod(Type t, string name, int argc)
		{
			var key = (t, name, argc);
			lock (methods)
			{
				if (methods.TryGetValue(key, out MethodInfo found)) return found;
				for (Type bt = t; bt != null && found == null; bt = bt.BaseType)
					foreach (MethodInfo m in bt.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
				methods[key] = found;
				return found;
			}
		}

		internal static void CallIfDefined(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m != null) Guard(() => m.Invoke(mb, null));
		}

		/// <summary>Calls a method by name (any visibility) with these arguments; a missing method is logged.</summary>
		internal static object CallMessage(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null) { Debug.LogWarning(mb.GetType().Name + " has no method " + name); return null; }
			return Guard(() => m.Invoke(mb, args));
		}

		static object Guard(Func<object> f)
		{
			try { return f(); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}
		static void Guard(Action a) { Guard(() => { a(); return null; }); }

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
		{
			invokes.Add(new InvokeEntry { target = mb, method = method, due = Time.time + delay });
		}
		static void RunInvokes()
		{
			while (true)
			{
				InvokeEntry next = null;
				foreach (InvokeEntry i in invokes)
					if (i.due <= Time.time && (next == null || i.due < next.due)) next = i;
				if (next == null) return;
				invokes.Remove(next);
				if (!next.target.destroyed) CallMessage(next.target, next.method);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			var co = new Coroutine { owner = mb, routine = routine };
			if (!mb.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!"); return co; }
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.waitUntil > Time.time || co.lastFrame == Time.frameCount) continue;
				Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
		}
		static void Advance(Coroutine co)
		{
			co.waitUntil = 0; co.lastFrame = Time.frameCount;
			bool more = false;
			try { more = co.routine.MoveNext(); }
			catch (Exception ex) { Debug.LogException(ex); }
			if (!more) { co.done = true; return; }
			// Only WaitForSeconds delays a coroutine. Any other yielded value, including a
			// Coroutine returned by StartCoroutine, resumes on the next frame. Unity instead waits
			// for a yielded coroutine to finish.
			if (co.routine.Current is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object obj, float delay)
		{
			toDestroy.Add((obj, Time.time + delay));
		}
		static void RunDestroys()
		{
			foreach (var d in toDestroy.ToArray())
				if (d.due <= Time.time) { toDestroy.Remove(d); DestroyNow(d.obj); }
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in Walk(go))
				{
					// This marks the tree as destroyed without calling OnDestroy or OnDisable,
					// which Unity calls on the destroyed behaviours.
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
				Transform p = go.transform.parent;
				if (p != null) p.children.Remove(go.transform); else roots.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		/// <summary>A scene load: every object not kept by DontDestroyOnLoad goes at once.</summary>
		internal static void ClearScene()
		{
			foreach (GameObject go in roots.ToArray())
				if (!go.keepOnLoad) DestroyNow(go);
		}
	}
}
