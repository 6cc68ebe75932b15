using UnityEngine;

/// <summary>
/// The sugar piece: it does not match and no blast breaks it; it is collected once it has fallen
/// into a slot with no slot below.
/// </summary>
[RequireComponent(typeof(Chip))]
public class SugarChip : MonoBehaviour
{
	Chip chip;

	void Awake()
	{
		chip = GetComponent<Chip>();
	}

	void Update()
	{
		if (!chip.slot || chip.destroying || !chip.IsSettled())
			return;
		if (!SessionAssistant.main.isPlaying)
			return;
		if (Slot.GetSlot(chip.slot.coord + new int2(0, -1)))
			return;
		SessionAssistant.main.sugarDropped++;
		chip.slot.SetScore(100);
		chip.HideChip(false);
	}
}
