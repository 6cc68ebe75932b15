// Stand-in for the Unity engine: UnityEngine.Renderer.
namespace UnityEngine
{
	/// <summary>
	/// Only holds the enabled and sorting values; nothing is drawn.
	/// </summary>
	public class Renderer : Component
	{
		bool m_Enabled = true;
		int m_SortingOrder;
		string m_SortingLayerName = "Default";

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value ?? "Default"; } }
	}
}
