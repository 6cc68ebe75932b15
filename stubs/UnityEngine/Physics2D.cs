// Stand-in for the Unity engine: UnityEngine.Physics2D (point queries only; the collider nearest the camera, lowest z, comes first).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		/// <summary>
		/// Uses mask -1, which covers every layer. Unity's default mask leaves out the Ignore
		/// Raycast layer.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, -1); }
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			Collider2D[] all = OverlapPointAll(point, layerMask);
			return all.Length > 0 ? all[0] : null;
		}

		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach (GameObject go in Engine.s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.m_Components)
					if (c is Collider2D col && !c.m_Destroyed && col.OverlapPoint(point)) hits.Add(col);
			}
			List<Collider2D> sorted = new List<Collider2D>(hits);
			sorted.Sort((a, b) =>
			{
				int z = a.transform.position.z.CompareTo(b.transform.position.z);
				return z != 0 ? z : hits.IndexOf(b).CompareTo(hits.IndexOf(a));
			});
			return sorted.ToArray();
		}
	}
}
