using UnityEngine;

/// <summary>
/// Branches tied round a chip: the chip stays in its slot until a match beside it, or on it,
/// breaks the last branch.
/// </summary>
public class Branch : IBlock
{
	int eventCountBorn;

	public override void Initialize()
	{
		eventCountBorn = SessionAssistant.main.eventCount;
	}

	public override void BlockCrush(bool force)
	{
		if (eventCountBorn == SessionAssistant.main.eventCount && !force)
			return;
		eventCountBorn = SessionAssistant.main.eventCount;

		--level;
		if (level < 0)
		{
			slot.SetScore(30);
			slot.block = null;
			SlotGravity.Reshading();
			Destroy(gameObject);
		}
	}

	public override bool CanBeCrushedByNearSlot()
	{
		return true;
	}

	public override bool CanItContainChip()
	{
		return true;
	}

	public override int GetLevels()
	{
		return 2;
	}
}
