using UnityEngine;

/// <summary>
/// A page panel: the GameObject "UI/PageName" that UIAssistant shows and hides.
/// </summary>
public class CPanel : MonoBehaviour
{
	// Page transitions and effects running now; routines wait for 0 before using a page.
	public static int uiAnimation = 0;

	public void SetVisible(bool visible)
	{
		if (gameObject.activeSelf != visible)
		{
			gameObject.SetActive(visible);
		}
	}
}
