using UnityEngine;

/// <summary>
/// The host's part of the map's bonus companions: what the scene's animation event did, calling
/// BonusSito.CheckLevel once the map is shown and RewardBonusStageAssistant has drawn the stage.
/// </summary>
public class BonusSitoCheck : MonoBehaviour
{
	void OnEnable()
	{
		Invoke("Check", 1.5f);
	}

	void Check()
	{
		foreach (BonusSito sito in GetComponentsInChildren<BonusSito>())
		{
			sito.SendMessage("CheckLevel");
		}
	}
}
