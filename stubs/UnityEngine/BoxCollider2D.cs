// Stand-in for the Unity engine: UnityEngine.BoxCollider2D.
namespace UnityEngine
{
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		internal override Vector2 Extent { get { return size; } }

		internal override bool Contains(Vector2 local)
		{
			Vector2 s = size;
			return Mathf.Abs(local.x) <= s.x / 2f && Mathf.Abs(local.y) <= s.y / 2f;
		}
	}
}
