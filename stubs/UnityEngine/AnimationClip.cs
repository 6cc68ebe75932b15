// Stand-in for the Unity engine: UnityEngine.AnimationClip (a name and a length; no curves).
namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }

		public float length { get; set; }
	}
}
