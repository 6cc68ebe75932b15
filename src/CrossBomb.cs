using System.Collections.Generic;
using UnityEngine;
using Berry.Utils;

/// <summary>
/// A line bomb: crushed, it clears its line to the edges of the field in each of its sides.
/// </summary>
[RequireComponent(typeof(Chip))]
public class CrossBomb : MonoBehaviour
{
	public Side[] sides = { Side.Left, Side.Right };

	public void Explode()
	{
		Fire(sides, 0, null);
	}

	/// <summary>
	/// Two line bombs of one direction: their line and the two beside it.
	/// </summary>
	public void LineMix(Chip _target)
	{
		GetComponent<Chip>().HideChip(false);
		Fire(sides, 1, _target);
	}

	/// <summary>
	/// A row and a column bomb: the row and the column.
	/// </summary>
	public void CrossMix(Chip _target)
	{
		GetComponent<Chip>().HideChip(false);
		Fire(Utils.straightSides, 0, _target);
	}

	/// <summary>
	/// A line bomb and a square bomb: three rows and three columns.
	/// </summary>
	public void CrossSimpleMix(Chip _target)
	{
		GetComponent<Chip>().HideChip(false);
		Fire(Utils.straightSides, 1, _target);
	}

	void Fire(IEnumerable<Side> directions, int width, Chip spare)
	{
		Chip chip = GetComponent<Chip>();
		if (!chip.slot)
			return;
		int2 center = chip.slot.coord;
		AudioAssistant.Shot("CrossBombCrush");
		foreach (Side side in directions)
		{
			int2 step = side.SideOffset();
			int2 across = Utils.RotateSide(side, 2).SideOffset();
			for (int i = 0; i < 100; i++)
			{
				bool inside = false;
				for (int w = -width; w <= width; w++)
				{
					int2 c = center + step * i + across * w;
					inside |= c.IsItHit(0, 0, LevelProfile.main.width - 1, LevelProfile.main.height - 1);
					Slot s = Slot.GetSlot(c);
					if (s && (!spare || s.chip != spare))
						FieldAssistant.main.CrushCell(c, chip.jamType);
				}
				if (!inside)
					break;
			}
		}
	}
}
