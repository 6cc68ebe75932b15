/*
 * Shows on a badge how many salmon plays the player can afford at 1000 seeds each. Both the text
 * and the background image are hidden when fewer than 1000 seeds are held.
 */
using UnityEngine;
using UnityEngine.UI;

public class SalmonCounter : MonoBehaviour
{
	private const int SALMON_PRICE = 1000;

	[SerializeField] private Image m_CounterBackImage;
	[SerializeField] private Text m_CounterText;

	private void OnEnable()
	{
		if (CheckCounterActive())
		{
			SetActiveCounter(true);
			SetSalmonCounter();
			return;
		}

		SetActiveCounter(false);
	}

	private void SetSalmonCounter()
	{
		m_CounterText.text = GetSalmonCounter().ToString();
	}
	
	private void SetActiveCounter(bool _b)
	{
		m_CounterText.enabled = _b;
		m_CounterBackImage.enabled = _b;
	}

	private int GetSalmonCounter()
	{
		// Example: 3400 seeds displays 3.
		return Mathf.FloorToInt(ProfileAssistant.main.local_profile["seed"] / SALMON_PRICE);
	}

	private bool CheckCounterActive()
	{
		if(ProfileAssistant.main.local_profile["seed"] >= SALMON_PRICE)
		{
			return true;
		}

		return false;
	}
}
