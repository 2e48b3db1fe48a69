// Stand-in for Unity's UnityEngine.Transform: parent and children, positions (parent scale, no rotation of children), scale, Euler angles.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;
		Vector3 euler;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentValue; } set { SetParent(value); } }
		public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 lossyScale
		{
			get { Vector3 s = localScale; return parentValue == null ? s : Vector3.Scale(parentValue.lossyScale, s); }
		}
		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition); }
			set
			{
				if (parentValue == null) { localPosition = value; return; }
				Vector3 s = parentValue.lossyScale, d = value - parentValue.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		// Angles read back in 0..360, as Unity reports them.
		public Vector3 localEulerAngles { get { return euler; } set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); } }
		public Vector3 eulerAngles
		{
			get
			{
				if (parentValue == null) return euler;
				Vector3 p = parentValue.eulerAngles;
				// World angles add the parent's to the local ones axis by axis, unlike Unity,
				// which composes rotations; the two agree only for turns about one axis.
				return new Vector3(Wrap(p.x + euler.x), Wrap(p.y + euler.y), Wrap(p.z + euler.z));
			}
			set { Vector3 p = parentValue == null ? Vector3.zero : parentValue.eulerAngles; localEulerAngles = value - p; }
		}
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		/// <summary>
		/// Adds to the stored angles, where Unity turns about the object's own axes.
		/// </summary>
		public void Rotate(float x, float y, float z) { localEulerAngles = euler + new Vector3(x, y, z); }
		public void Translate(Vector3 v) { position = position + v; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			SetParentRaw(p);
			if (worldPositionStays) position = world;
		}
		internal void SetParentRaw(Transform p)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			parentValue = p;
			if (p != null) p.children.Add(this);
			else Engine.roots.Add(gameObject);
		}
	}
}
