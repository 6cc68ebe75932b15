using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The colour bomb: crushed, it clears every chip of one colour; swapped with a chip, every chip
/// of that chip's colour, turned first into that chip's kind of bomb; with another colour bomb, the
/// whole field.
/// </summary>
[RequireComponent(typeof(Chip))]
public class UltraColorBomb : MonoBehaviour
{
	public void Explode()
	{
		List<Chip> chips = Chips(c => c.id >= 0);
		if (chips.Count > 0)
			Clear(chips[Random.Range(0, chips.Count)].id, "SimpleChip");
	}

	public void UltraColorMix(Chip _target)
	{
		GetComponent<Chip>().HideChip(false);
		if (_target.chipType == "ColorBomb")
		{
			foreach (Chip c in Chips(c => c != _target))
				FieldAssistant.main.CrushCell(c.slot.coord, "");
			return;
		}
		Clear(_target.id, _target.chipType);
	}

	void Clear(int id, string chipType)
	{
		AudioAssistant.Shot("ColorBombCrush");
		string jam = GetComponent<Chip>().jamType;
		foreach (Chip c in Chips(c => c.id == id))
			FieldAssistant.main.AddPowerup(c.slot.coord, chipType);
		foreach (Chip c in Chips(c => c.id == id))
			FieldAssistant.main.CrushCell(c.slot.coord, jam);
	}

	List<Chip> Chips(System.Func<Chip, bool> which)
	{
		return Slot.all.Values.Where(s => s && s.chip && !s.chip.destroying && s.chip != GetComponent<Chip>())
			.Select(s => s.chip).Where(which).ToList();
	}
}
