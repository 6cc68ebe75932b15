using System.Collections;
using UnityEngine;

/// <summary>
/// A companion's skill on the board. Its Logic starts as soon as the booster object is in the
/// scene; the board takes no drags while it runs.
/// </summary>
public abstract class IBoosterLogic : TutorialEventObject
{
	public Animation spoon;

	void OnEnable()
	{
		StartCoroutine(Logic());
	}

	public abstract IEnumerator Logic();

	/// <summary>
	/// Gives the player's drag on the board back (true) or takes it away (false).
	/// </summary>
	public void TurnController(bool _on)
	{
		if (ControlAssistant.main)
			ControlAssistant.main.enabled = _on;
	}
}
