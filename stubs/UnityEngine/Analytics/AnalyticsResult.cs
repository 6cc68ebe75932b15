// Stand-in for the Unity engine: UnityEngine.Analytics.AnalyticsResult.
namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok = 0,
		InvalidData = 6
	}
}
