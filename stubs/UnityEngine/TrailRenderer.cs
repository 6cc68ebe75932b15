// Stand-in for the Unity engine: UnityEngine.TrailRenderer.
namespace UnityEngine
{
	public sealed class TrailRenderer : Renderer
	{
		float m_Time = 5f;

		public float time { get { return m_Time; } set { m_Time = value; } }

		public void Clear() { }
	}
}
