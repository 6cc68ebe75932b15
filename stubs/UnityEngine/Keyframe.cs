// Stand-in for the Unity engine: UnityEngine.Keyframe.
namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;
	}
}
