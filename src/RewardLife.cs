/*
 * Lets the player restore one life either by watching a rewarded ad, limited by a counter stored
 * in PlayerPrefs, or by spending crowns. AddLife passes Reward to the ad manager for the current
 * language, and Reward then spends one ad use, adds the life and refreshes the counter display.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class RewardLife : MonoBehaviour
{

	[SerializeField]
	Text m_MovieCounter;

	[SerializeField]
	Button m_MovieButton;

	private UnityAdManager m_UnityAd;
	private MaioInitializer m_Maio;

	private void OnEnable()
	{
		// Interactable follows the ad SDK's readiness, while UpdateMovieCount separately enables
		// the button only while ad uses remain.
		m_MovieButton.interactable = Maio.CanShow();
		UpdateMovieCount();
	}

	public void AddLife()
	{
		if(AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.CurrentLanguage == AutoLocalization.AvailableLanguage.Japanese)
		{
			if (m_Maio == null)
			{
				m_Maio = FindObjectOfType<MaioInitializer>().GetComponent<MaioInitializer>();
			}
			m_Maio.SetRewardAction(Reward, 1);
		}
		else
		{
			if (m_UnityAd == null)
			{
				m_UnityAd = FindObjectOfType<UnityAdManager>().GetComponent<UnityAdManager>();
			}
			m_UnityAd.SetRewardAction(Reward, 1);
		}
	}


	public void BuyCrownAddLife()
	{
		// Each life costs 10 crowns. With 12 crowns the player keeps 2 and gains a life; with 9
		// the NotCrown page opens and nothing changes.
		if (ProfileAssistant.main.local_profile["crown"] < 10)
		{
			UIAssistant.main.ShowPage("NotCrown");
			return;
		}

		ProfileAssistant.main.local_profile["crown"] -= 10;
		ProfileAssistant.main.local_profile["life"] += 1;
		ProfileAssistant.main.SaveUserInventory();
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);

		Analytics.CustomEvent("LifeRecovery", new Dictionary<string, object> { { "CrownRecovery", true } });
		AudioAssistant.Shot("Buy");
	}

	private bool CheckGetReward()
	{
		if (PlayerPrefs.GetInt("MOVIE_LIFE") > 0)
		{
			return true;
		}

		return false;
	}

	private void UpdateMovieCount()
	{
		m_MovieCounter.text = PlayerPrefs.GetInt("MOVIE_LIFE").ToString();

		if (CheckGetReward())
		{
			m_MovieButton.enabled = true;
		}
		else
		{
			m_MovieButton.enabled = false;
		}
	}

	private void Reward(int _count)
	{
		// Example: MOVIE_LIFE at 1 drops to 0, and the refresh below then disables the button.
		int movieCount = PlayerPrefs.GetInt("MOVIE_LIFE");
		movieCount--;

		PlayerPrefs.SetInt("MOVIE_LIFE", movieCount);

		ProfileAssistant.main.local_profile["life"] += 1;
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);

		UpdateMovieCount();

		Analytics.CustomEvent("LifeRecovery", new Dictionary<string, object> { { "Recovery", true } });
	}
}
