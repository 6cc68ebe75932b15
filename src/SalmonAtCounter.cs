/*
 * Shows how many salmon plays the player's seeds can pay for at 1000 seeds each, or a localized
 * not-available text below that price. The Text component on the same object is fetched once and
 * then reused.
 */
using UnityEngine;
using UnityEngine.UI;
using AutoLocalization;

public class SalmonAtCounter : MonoBehaviour
{
	private const int SALMON_PRICE = 1000;

	private Text m_CounterText;

	private void OnEnable()
	{
		if (m_CounterText == null)
		{
			m_CounterText = GetComponent<Text>();
		}

		if (CheckCounterActive())
		{
			SetSalmonCounter();
			return;
		}

		m_CounterText.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.SL_SalmonNotPon);
	}

	private void SetSalmonCounter()
	{
		m_CounterText.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.SL_SalmonAt) + GetSalmonCounter().ToString() + SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.SL_SalmonPlayCounter);
	}

	private int GetSalmonCounter()
	{
		// Example: 2500 seeds gives 2, and 999 would give 0, which is why OnEnable shows the other
		// text below 1000.
		return Mathf.FloorToInt(ProfileAssistant.main.local_profile["seed"] / SALMON_PRICE);
	}

	private bool CheckCounterActive()
	{
		if (ProfileAssistant.main.local_profile["seed"] >= SALMON_PRICE)
		{
			return true;
		}

		return false;
	}
}
