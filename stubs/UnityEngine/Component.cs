// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: lookups, enabled, Invoke, coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			foreach (Component c in gameObject.components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in gameObject.components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new System.Collections.Generic.List<T>();
			foreach (Component c in gameObject.components)
				if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new System.Collections.Generic.List<T>();
			foreach (GameObject go in Engine.Walk(gameObject))
				if (includeInactive || go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this only flips a flag. Unity calls OnEnable or OnDisable when a behaviour's
		/// enabled state changes, but this stub calls neither.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}
}
