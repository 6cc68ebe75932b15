using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Chips fall into empty slots: straight down, or from above left or right when a block closes
/// the slot above; a slot with no slot over it gets a new chip from the field.
/// </summary>
public static class SlotGravity
{
	static readonly int2 up = new int2(0, 1);
	static readonly int2[] diagonals = { new int2(-1, 1), new int2(1, 1) };

	/// <summary>
	/// Marks the slots new chips fall into, after a block has left a slot or the field is built.
	/// </summary>
	public static void Reshading()
	{
		foreach (Slot s in Slot.all.Values)
			if (s)
				s.generator = Slot.GetSlot(s.coord + up) == null;
	}

	/// <summary>
	/// Fills every empty slot it can; true when a chip moved or was made.
	/// </summary>
	public static bool Gravity()
	{
		List<Slot> slots = Slot.all.Values.Where(s => s).OrderBy(s => s.y).ThenBy(s => s.x).ToList();
		bool changed = false;
		bool any = true;
		while (any)
		{
			any = false;
			foreach (Slot s in slots)
			{
				if (s.chip || !s.CanHoldChip())
					continue;
				Slot above = Slot.GetSlot(s.coord + up);
				if (above && above.chip)
				{
					if (CanLeave(above))
					{
						above.chip.MoveTo(s);
						any = true;
					}
					continue;
				}
				if (s.generator)
				{
					FieldAssistant.main.NewChip(s);
					any = true;
					continue;
				}
				if (above && above.CanHoldChip())
					continue;
				foreach (int2 d in diagonals)
				{
					Slot side = Slot.GetSlot(s.coord + d);
					if (side && side.chip && CanLeave(side))
					{
						side.chip.MoveTo(s);
						any = true;
						break;
					}
				}
			}
			changed |= any;
		}
		return changed;
	}

	static bool CanLeave(Slot s)
	{
		return !s.chip.busy && !s.chip.destroying && !s.IsChipLocked();
	}
}
