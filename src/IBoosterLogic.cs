using System.Collections;
using UnityEngine;
using Berry.Utils;

/// <summary>
/// A companion's skill on the board. Its Logic starts as soon as the booster object is in the
/// scene; the board takes no drags while it runs.
/// </summary>
public abstract class IBoosterLogic : TutorialEventObject
{
	public Animation spoon;

	protected Slot m_Target;

	void OnEnable()
	{
		StartCoroutine(Logic());
	}

	public abstract IEnumerator Logic();

	/// <summary>
	/// Gives the player's drag on the board back (true) or takes it away (false).
	/// </summary>
	public void TurnController(bool _on)
	{
		if (ControlAssistant.main)
			ControlAssistant.main.enabled = _on;
	}

	/// <summary>
	/// Flashes the chips of the companion's colour and waits for the player's tap on one of them
	/// (m_Target); then spends one "salmon" of that number.
	/// </summary>
	protected IEnumerator TakeTap(int _pickNumber, string _voice)
	{
		if (spoon)
			spoon.gameObject.SetActive(false);
		yield return StartCoroutine(Utils.WaitFor(SessionAssistant.main.CanIWait, 0.1f));

		foreach (Slot s in Slot.all.Values)
			if (s && s.chip)
			{
				s.chip.StopFlash();
				if (s.chip.id == _pickNumber)
					s.chip.Flashing();
			}

		SessionAssistant.main.m_IsSalmonWait = true;
		m_Target = null;
		while (m_Target == null)
		{
			yield return 0;
			if (Input.GetMouseButtonDown(0))
			{
				m_Target = ControlAssistant.main.GetSlotFromTouch();
				if (m_Target && (!m_Target.chip || m_Target.chip.id != _pickNumber))
					m_Target = null;
			}
		}

		UIAssistant.main.ShowPage("Field");
		TutorialActionPlay();
		SessionAssistant.main.m_IsSalmonWait = false;
		AudioAssistant.Shot(_voice);
		foreach (Slot s in Slot.all.Values)
			if (s && s.chip)
				s.chip.StopFlash();
		ProfileAssistant.main.local_profile["salmon" + _pickNumber]--;
		ItemCounter.RefreshAll();
	}
}
