// Stand-in for the Unity engine: UnityEngine.Advertisements.Advertisement (always ready; showing an ad reports it watched to the end).
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		// How many ads were shown (not Unity API: for hosts and tests).
		public static int ShowCount;

		public static bool isInitialized { get; private set; }
		public static string gameId { get; private set; }
		public static bool testMode { get; private set; }

		public static void Initialize(string gameId, bool testMode = false)
		{
			Advertisement.gameId = gameId;
			Advertisement.testMode = testMode;
			isInitialized = true;
		}

		public static bool IsReady(string placementId) { return isInitialized; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			bool ready = IsReady(placementId);
			if (ready) ShowCount++;
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
