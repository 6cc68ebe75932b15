/*
 * Starts a roulette spin paid for either with crowns or with a rewarded ad, as chosen by
 * m_IsCrown. In crown mode the button stays usable and each spin costs 5 crowns. In ad mode a
 * PlayerPrefs counter limits spins, and Reward, passed to the ad manager for the current language,
 * spends one use before spinning.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class RewardRoulette : MonoBehaviour
{

	[SerializeField]
	Text m_MovieCounter;

	[SerializeField]
	Button m_MovieButton;

	[SerializeField]
	SpinWheel m_Spin;

	private UnityAdManager m_UnityAd;
	private MaioInitializer m_Maio;
	/// <summary>
	/// Selects crown mode; OnEnable, PlayRoulette and UpdateMovieCount all branch on it.
	/// </summary>
	public bool m_IsCrown;

	private void OnEnable()
	{
		if (m_IsCrown)
		{
			m_MovieButton.interactable = true;
			m_MovieButton.enabled = true;
		}
		else
		{
			m_MovieButton.interactable = Maio.CanShow();
			UpdateMovieCount();
		}
	}

	public void PlayRoulette()
	{
		if (m_IsCrown)
		{
			CrownRoulette();
			return;
		}

		if (AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.CurrentLanguage == AutoLocalization.AvailableLanguage.Japanese)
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

	private void CrownRoulette()
	{
		// Example: with 7 crowns the player pays 5, keeps 2 and spins; with 4 the NotCrown page
		// opens instead.
		if (ProfileAssistant.main.local_profile["crown"] < 5)
		{
			UIAssistant.main.ShowPage("NotCrown");
			return;
		}

		ProfileAssistant.main.local_profile["crown"] -= 5;
		m_Spin.AdSpin();
		ProfileAssistant.main.SaveUserInventory();
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);

		Analytics.CustomEvent("PlayRouletteType", new Dictionary<string, object> { { "Crown", true } });
		AudioAssistant.Shot("Buy");
	}

	private bool CheckGetReward()
	{
		if (PlayerPrefs.GetInt("MOVIE_ROULETTE") > 0)
		{
			return true;
		}

		return false;
	}

	public void UpdateMovieCount()
	{
		// Returning early in crown mode stops the ad counter from disabling the crown button.
		if (m_IsCrown)
			return;

		m_MovieCounter.text = PlayerPrefs.GetInt("MOVIE_ROULETTE").ToString();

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
		// One ad use is spent before the spin. A counter of 1 reaches 0 here, and UpdateMovieCount
		// then disables the button.
		int movieCount = PlayerPrefs.GetInt("MOVIE_ROULETTE");
		movieCount--;

		PlayerPrefs.SetInt("MOVIE_ROULETTE", movieCount);

		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);

		UpdateMovieCount();
		m_Spin.AdSpin();

		Analytics.CustomEvent("PlayRouletteType", new Dictionary<string, object> { { "Ad", true } });
	}

	public void SetButtonActive(bool _switch)
	{
		m_MovieButton.enabled = _switch;
	}
}
