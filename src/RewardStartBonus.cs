/*
 * Shows a start bonus message box once per device, passing 10 and the diamond item type, and marks
 * this with a PlayerPrefs key.
 */
using UnityEngine;
using AutoLocalization;

public class RewardStartBonus : MonoBehaviour
{
	const string START_REWARDBONUS_KEY = "START_REWARD_171020";

	private void Start()
	{
		if (PlayerPrefs.HasKey(START_REWARDBONUS_KEY))
		{
			return;
		}

		// Writing the key first means every later start returns at the HasKey check.
		PlayerPrefs.SetInt(START_REWARDBONUS_KEY, 1);
		MessageAssistant.main.SetMessageBox(SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageStartBHead) + " " + SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageCrown), 10, ItemType.diamond);
	}
}
