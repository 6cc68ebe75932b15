// Stand-in for the Unity engine: UnityEngine.Texture2D (a blank image of a size).
namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
	}
}
