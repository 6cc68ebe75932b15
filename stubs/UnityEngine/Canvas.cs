// Stand-in for the Unity engine: UnityEngine.Canvas.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		float m_PlaneDistance = 100f;
		int m_SortingOrder;
		string m_SortingLayerName = "Default";
		Camera m_WorldCamera;

		public float planeDistance { get { return m_PlaneDistance; } set { m_PlaneDistance = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value ?? "Default"; } }
		public Camera worldCamera { get { return m_WorldCamera; } set { m_WorldCamera = value; } }
	}
}
