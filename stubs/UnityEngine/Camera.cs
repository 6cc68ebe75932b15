// Stand-in for the Unity engine: UnityEngine.Camera (orthographic, looking along +z, no rotation in the conversions).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in Active())
				{
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				// With no camera tagged MainCamera this returns the first active camera, while
				// Unity returns null.
				return first;
			}
		}

		static List<Camera> Active()
		{
			List<Camera> list = new List<Camera>();
			foreach (GameObject go in Engine.s_Objects)
				if (!go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c is Camera cam && !c.m_Destroyed && cam.enabled) list.Add(cam);
			return list;
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * w, c.y + (p.y / Screen.height * 2f - 1f) * h, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(((p.x - c.x) / w + 1f) / 2f * Screen.width, ((p.y - c.y) / h + 1f) / 2f * Screen.height, p.z - c.z);
		}
	}
}
