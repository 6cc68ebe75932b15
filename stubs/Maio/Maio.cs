// Stand-in for the maio ad SDK: always ready; showing an ad reports it watched to the end.
using System;

public static class Maio
{
	// How many ads were shown (not maio API: for hosts and tests).
	public static int ShowCount;

	// Called when a shown ad closes: whether the player skipped it.
	public static event Action<bool> OnFinished;

	public static string mediaId { get; private set; }

	public static void Start(string mediaId)
	{
		Maio.mediaId = mediaId;
	}

	public static bool CanShow()
	{
		return true;
	}

	public static void Show()
	{
		ShowCount++;
		if (OnFinished != null)
		{
			OnFinished(false);
		}
	}
}
