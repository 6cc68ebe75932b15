using System.Collections;
using UnityEngine;

/// <summary>
/// Sloth skill. The player taps a chip with id 5 and it turns into a colour bomb, to be swapped
/// like any chip. One "salmon5" is spent per use.
/// </summary>
public class BoosterRainbow : IBoosterLogic
{
	const int PICK_NUMBER = 5;

	public override IEnumerator Logic()
	{
		yield return StartCoroutine(TakeTap(PICK_NUMBER, "SalmonNamake"));

		FieldAssistant.main.AddPowerup(m_Target.coord, "ColorBomb");
		SessionAssistant.main.EventCounter();
		UIAssistant.main.ShowPage("Field");
		Destroy(gameObject);
	}
}
