// Stand-in for the Unity engine: UnityEngine.Collider2D (point tests, and trigger contacts by world boxes).
namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }

		public bool OverlapPoint(Vector2 point)
		{
			return enabled && gameObject.activeInHierarchy && Contains(transform.InverseTransformPoint(point) - (Vector3)offset);
		}

		internal abstract bool Contains(Vector2 local);

		internal abstract Vector2 Extent { get; }

		internal bool Overlaps(Collider2D other)
		{
			Vector2 a = transform.TransformPoint(offset), b = other.transform.TransformPoint(other.offset);
			// The extents stay axis-aligned and each shape counts as its box, ignoring rotation,
			// unlike Unity's exact rotated shapes.
			Vector2 ea = Vector3.Scale(transform.lossyScale, Extent), eb = Vector3.Scale(other.transform.lossyScale, other.Extent);
			return Mathf.Abs(a.x - b.x) <= (Mathf.Abs(ea.x) + Mathf.Abs(eb.x)) / 2f && Mathf.Abs(a.y - b.y) <= (Mathf.Abs(ea.y) + Mathf.Abs(eb.y)) / 2f;
		}
	}
}
