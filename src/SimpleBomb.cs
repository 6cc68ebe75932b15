using UnityEngine;

/// <summary>
/// A bomb that blows up the square around it: 3x3 when crushed, 5x5 when two of them are swapped.
/// </summary>
[RequireComponent(typeof(Chip))]
public class SimpleBomb : MonoBehaviour
{
	public void Explode()
	{
		Blast(1, null);
	}

	public void SimpleMix(Chip _target)
	{
		GetComponent<Chip>().HideChip(false);
		Blast(2, _target);
	}

	void Blast(int radius, Chip spare)
	{
		Chip chip = GetComponent<Chip>();
		if (!chip.slot)
			return;
		int2 center = chip.slot.coord;
		AudioAssistant.Shot("BombCrush");
		for (int x = -radius; x <= radius; x++)
		{
			for (int y = -radius; y <= radius; y++)
			{
				Slot s = Slot.GetSlot(center + new int2(x, y));
				if (s && (!spare || s.chip != spare))
					FieldAssistant.main.CrushCell(s.coord, chip.jamType);
			}
		}
	}
}
