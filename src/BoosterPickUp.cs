using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Berry.Utils;

/// <summary>
/// Axolotl skill. The player taps a chip with id 3 and every chip of that colour joined to it,
/// side by side, is picked up. One "salmon3" is spent per use.
/// </summary>
public class BoosterPickUp : IBoosterLogic
{
	const int PICK_NUMBER = 3;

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
		AudioAssistant.Shot("SalmonUpa");
		foreach (Slot s in Slot.all.Values)
			if (s && s.chip)
				s.chip.StopFlash();
		ProfileAssistant.main.local_profile["salmon3"]--;
		ItemCounter.RefreshAll();
		SessionAssistant.main.ChipAccele();

		List<Sprite> sprites = SitoAnimationAssistant.main ? SitoAnimationAssistant.main.GetSitoAnimList((int)SitoAnimationAssistant.SkillAnimationNameType.PickUp) : null;
		foreach (Slot s in Joined(target))
		{
			FieldAssistant.main.BlockCrush(s.coord, true);
			FieldAssistant.main.JellyCrush(s.coord);
			s.chip.ActiveSkillDead(sprites);
		}
		SessionAssistant.main.EventCounter();
		UIAssistant.main.ShowPage("Field");
		Destroy(gameObject);
	}

	/// <summary>
	/// The slots joined to the first by chips of its colour.
	/// </summary>
	List<Slot> Joined(Slot first)
	{
		List<Slot> found = new List<Slot> { first };
		for (int i = 0; i < found.Count; i++)
		{
			foreach (Side side in Utils.straightSides)
			{
				Slot s = Slot.GetSlot(found[i].coord + side.SideOffset());
				if (s && s.chip && s.chip.id == first.chip.id && !found.Contains(s))
					found.Add(s);
			}
		}
		return found;
	}
}
