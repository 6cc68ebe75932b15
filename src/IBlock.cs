using UnityEngine;

/// <summary>
/// A block lying on a slot. level counts the hits it still takes after the next one (0: the next
/// hit breaks it).
/// </summary>
public abstract class IBlock : MonoBehaviour
{
	public Slot slot;
	public int level;

	public abstract void Initialize();
	public abstract void BlockCrush(bool force);
	public abstract bool CanBeCrushedByNearSlot();
	public abstract bool CanItContainChip();
	public abstract int GetLevels();
}
