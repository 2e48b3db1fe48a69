// Stand-in for Unity's UnityEngine.Physics2D, Collider2D, BoxCollider2D and RaycastHit2D: point tests against boxes only.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		internal virtual bool Contains(Vector2 p) { return false; }
	}

	/// <summary>An axis-aligned box of size × the object's world scale around its position.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override bool Contains(Vector2 p)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position;
			float hw = System.Math.Abs(size.x * s.x) / 2, hh = System.Math.Abs(size.y * s.y) / 2;
			return p.x >= c.x - hw && p.x <= c.x + hw && p.y >= c.y - hh && p.y <= c.y + hh;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>Only the point test the game does (direction zero): the first enabled box of an active object, in hierarchy order, holding the origin.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (GameObject go in Engine.AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider2D col && col.enabled && !col.destroyed && col.Contains(origin))
							return new RaycastHit2D { collider = col };
			return new RaycastHit2D();
		}
	}
}
