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
		yield return StartCoroutine(TakeTap(PICK_NUMBER, "SalmonUpa"));
		SessionAssistant.main.ChipAccele();

		List<Sprite> sprites = SitoAnimationAssistant.main ? SitoAnimationAssistant.main.GetSitoAnimList((int)SitoAnimationAssistant.SkillAnimationNameType.PickUp) : null;
		foreach (Slot s in Joined(m_Target))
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
