// Stand-in for the Unity engine: UnityEngine.Time (a fixed frame step set by Host.FrameTime).
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time, s_Unscaled;
		internal static float s_FrameTime = 1f / 30f;
		static float s_TimeScale = 1f;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return s_FrameTime * s_TimeScale; } }
		/// <summary>
		/// Grows by the fixed step each frame, unlike Unity's real clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
		public static int frameCount { get; internal set; }
		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			frameCount++;
			s_Time += deltaTime;
			s_Unscaled += s_FrameTime;
		}

		internal static void Reset()
		{
			frameCount = 0;
			s_Time = 0;
			s_Unscaled = 0;
			s_TimeScale = 1f;
		}
	}
}
