/*
 * Cancels active boosters once. DeleateAll starts a coroutine that waits for CPanel.uiAnimation to
 * reach zero, shows the Field page and destroys every IBoosterLogic object. It then clears chip
 * flashing and m_IsSalmonWait, and restores Chip.Swap as the swap handler. m_IsDeleated blocks
 * repeat calls until the object is enabled again.
 */
using UnityEngine;
using System.Collections;

public class DeleateAllBurst : MonoBehaviour {
	private bool m_IsDeleated;

	void OnEnable()
	{
		m_IsDeleated = false;
	}
	public void DeleateAll( )
	{
		if( !m_IsDeleated )
		{
			StartCoroutine( DeleateAllCoroutine( ) );
		}
	}

	private IEnumerator DeleateAllCoroutine()
	{
		m_IsDeleated = true;

		while (CPanel.uiAnimation > 0)
			yield return 0;
		UIAssistant.main.ShowPage("Field");
		var ibl = FindObjectsOfType<IBoosterLogic>();
		foreach (var bs in ibl)
		{
			Destroy(bs.gameObject);
			// Unity defers Destroy to the end of the frame, so TurnController still runs on a live
			// object.
			bs.TurnController(true);
		}
		foreach (Transform t in GameObject.Find("Slots").transform)
		{
			if (!t.GetComponent<Slot>()) continue;
			if (t.GetComponent<Slot>().chip != null) t.GetComponent<Slot>().chip.StopFlash();
		}

		SessionAssistant.main.m_IsSalmonWait = false;
		SessionAssistant.main.ShowHint();
		ControlAssistant.swap = Chip.Swap;

	}
}
