// Stand-in for the UniStoreOpener plugin (opens the app's store page): records and logs the request.
using UnityEngine;

public static class UniStoreOpener
{
	public static int OpenCount;

	public static void OpenStore()
	{
		OpenCount++;
		Debug.Log("UniStoreOpener: open the store page");
	}
}
