// Stand-in for the Unity engine: UnityEngine.Touch.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}
}
