// Stand-in for the Unity engine: UnityEngine.Advertisements.ShowResult.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed = 0,
		Finished = 2
	}
}
