// Stand-in for the Unity engine: UnityEngine.TrailRenderer.
namespace UnityEngine
{
	public sealed class TrailRenderer : Renderer
	{
	}
}
