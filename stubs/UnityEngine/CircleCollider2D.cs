// Stand-in for the Unity engine: UnityEngine.CircleCollider2D.
namespace UnityEngine
{
	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override bool Contains(Vector2 local) { return local.sqrMagnitude <= radius * radius; }
	}
}
