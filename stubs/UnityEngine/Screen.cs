// Stand-in for the Unity engine: UnityEngine.Screen (a fixed 640 x 1136 portrait screen unless the host sets it).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 1136;
	}
}
