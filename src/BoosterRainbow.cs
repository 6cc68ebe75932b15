using System.Collections;
using UnityEngine;
using Berry.Utils;

/// <summary>
/// Sloth skill. The player taps a chip with id 5 and it turns into a colour bomb, to be swapped
/// like any chip. One "salmon5" is spent per use.
/// </summary>
public class BoosterRainbow : IBoosterLogic
{
	const int PICK_NUMBER = 5;

	public override IEnumerator Logic()
	{
		if (spoon)
			spoon.gameObject.SetActive(false);
		yield return StartCoroutine(Utils.WaitFor(SessionAssistant.main.CanIWait, 0.1f));

		foreach (Slot s in Slot.all.Values)
			if (s && s.chip)
			{
				s.chip.StopFlash();
				if (s.chip.id == PICK_NUMBER)
					s.chip.Flashing();
			}

		SessionAssistant.main.m_IsSalmonWait = true;
		Slot target = null;
		while (target == null)
		{
			yield return 0;
			if (Input.GetMouseButtonDown(0))
			{
				target = ControlAssistant.main.GetSlotFromTouch();
				if (target && (!target.chip || target.chip.id != PICK_NUMBER))
					target = null;
			}
		}

		UIAssistant.main.ShowPage("Field");
		TutorialActionPlay();
		SessionAssistant.main.m_IsSalmonWait = false;
		AudioAssistant.Shot("SalmonNamake");
		foreach (Slot s in Slot.all.Values)
			if (s && s.chip)
				s.chip.StopFlash();
		ProfileAssistant.main.local_profile["salmon5"]--;
		ItemCounter.RefreshAll();

		FieldAssistant.main.AddPowerup(target.coord, "ColorBomb");
		SessionAssistant.main.EventCounter();
		UIAssistant.main.ShowPage("Field");
		Destroy(gameObject);
	}
}
