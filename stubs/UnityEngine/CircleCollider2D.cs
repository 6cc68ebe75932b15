// Stand-in for the Unity engine: UnityEngine.CircleCollider2D.
namespace UnityEngine
{
	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override Vector2 Extent { get { return new Vector2(radius * 2f, radius * 2f); } }

		internal override bool Contains(Vector2 local) { return local.sqrMagnitude <= radius * radius; }
	}
}
