// Stand-in for Unity's UnityEngine.GameObject: components, active state, tags, lookup by name and tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		internal bool isPrefab;
		string objName;

		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public override string name { get { return objName; } set { objName = value; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool root)
		{
			objName = name;
			transform = new Transform();
			Attach(transform);
			if (root) Engine.roots.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelfValue || t.gameObject.isPrefab || t.gameObject.destroyed) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			bool now = activeInHierarchy;
			if (!was && now) Engine.AwakeTree(this);
			else if (was && !now) Engine.DisableTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() { return transform.GetComponent<T>(); }
		public Component GetComponent(Type type) { return transform.GetComponent(type); }
		public T[] GetComponents<T>() { return transform.GetComponents<T>(); }

		/// <summary>The first active GameObject with that name.</summary>
		public static GameObject Find(string name)
		{
			// Compares whole names only. Unity also reads a name that contains '/' as a path
			// through the hierarchy.
			foreach (GameObject go in Engine.AllObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that was never defined just gives null here, unlike Unity, which throws.
			foreach (GameObject go in Engine.AllObjects())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
