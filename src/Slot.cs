using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cell of the board, the GameObject "Slot_XxY" under the root "Slots". Its chip and its
/// block are children of it; jelly is counted in layers.
/// </summary>
public class Slot : MonoBehaviour
{
	public static Dictionary<int2, Slot> all = new Dictionary<int2, Slot>();
	public static Transform folder;

	public int2 coord;
	public Chip chip;
	public IBlock block;
	public int jelly;
	/// <summary>
	/// New chips fall in from above a slot that has no slot over it.
	/// </summary>
	public bool generator;

	public int x { get { return coord.x; } }
	public int y { get { return coord.y; } }

	public static Slot GetSlot(int2 coord)
	{
		Slot s;
		if (all.TryGetValue(coord, out s) && s)
			return s;
		return null;
	}

	public bool CanHoldChip()
	{
		return !block || block.CanItContainChip();
	}

	/// <summary>
	/// A chip held by a branch neither swaps nor falls.
	/// </summary>
	public bool IsChipLocked()
	{
		return block && block is Branch;
	}

	public void SetScore(int s)
	{
		SessionAssistant.main.score += s;
	}
}
