// Stand-in for the Unity engine: UnityEngine.Collider2D (only point tests).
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
	}
}
