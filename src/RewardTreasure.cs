/*
 * Routes treasure rewards through one of two ad managers: Maio for Japanese and Unity Ads for
 * every other language. SetTreasure registers the callback and reward count, and GetReward then
 * shows the ad. Each method finds its manager lazily and caches it for later calls.
 */
using UnityEngine;
using AutoLocalization;
using UnityEngine.Events;

public class RewardTreasure : MonoBehaviour
{

	private MaioInitializer m_Maio;

	private UnityAdManager m_UnityAd;

	/// <summary>
	/// Caches only the ad manager for the current language; after a language change SetTreasure and
	/// GetReward look up the other one.
	/// </summary>
	private void Awake()
	{
		if(SingletonScriptableObject<LocalizationData>.Entity.CurrentLanguage == AvailableLanguage.Japanese)
		{
			if (m_Maio == null)
			{
				m_Maio = FindObjectOfType<MaioInitializer>().GetComponent<MaioInitializer>();
			}
		}
		else
		{
			if (m_UnityAd == null)
			{
				m_UnityAd = FindObjectOfType<UnityAdManager>().GetComponent<UnityAdManager>();
			}
		}
	}

	public void SetTreasure(UnityAction<int> _action, int _count)
	{
		if (SingletonScriptableObject<LocalizationData>.Entity.CurrentLanguage == AvailableLanguage.Japanese)
		{
			if (m_Maio == null)
			{
				m_Maio = FindObjectOfType<MaioInitializer>().GetComponent<MaioInitializer>();
			}
			m_Maio.SetRewardAction(_action, _count);
		}
		else
		{
			if (m_UnityAd == null)
			{
				m_UnityAd = FindObjectOfType<UnityAdManager>().GetComponent<UnityAdManager>();
			}
			m_UnityAd.SetRewardAction(_action, _count);
		}
	}

	public void GetReward()
	{
		if (SingletonScriptableObject<LocalizationData>.Entity.CurrentLanguage == AvailableLanguage.Japanese)
		{
			if (m_Maio == null)
			{
				m_Maio = FindObjectOfType<MaioInitializer>().GetComponent<MaioInitializer>();
			}
			// Maio is shown only when it reports a loaded ad; otherwise the PingCheck page opens
			// and no ad plays.
			if (m_Maio.GetIsLoad())
			{
				m_Maio.ShowMaio();
			}
			else
			{
				UIAssistant.main.ShowPage("PingCheck");
			}
		}
		else
		{
			if (m_UnityAd == null)
			{
				m_UnityAd = FindObjectOfType<UnityAdManager>().GetComponent<UnityAdManager>();
			}
			// There is no load check on this path, so ShowRewardedAd is called directly.
			m_UnityAd.ShowRewardedAd();
		}
	}
}
