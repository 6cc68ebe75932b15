using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

/// <summary>
/// Starts Unity Ads and rewards a fully watched video with the action set for it.
/// </summary>
public class UnityAdManager : MonoBehaviour
{
	[SerializeField]
	private string m_GameId = "";
	[SerializeField]
	private string m_Placement = "rewardedVideo";

	private UnityAction<int> m_RewardAction;
	private int m_RewardCount;

	void Awake()
	{
		if (!Advertisement.isInitialized)
		{
			Advertisement.Initialize(m_GameId);
		}
	}

	public void SetRewardAction(UnityAction<int> _action, int _count)
	{
		m_RewardAction = _action;
		m_RewardCount = _count;
	}

	public bool GetIsLoad()
	{
		return Advertisement.IsReady(m_Placement);
	}

	public void ShowRewardedAd()
	{
		if (!GetIsLoad())
		{
			return;
		}
		Advertisement.Show(m_Placement, new ShowOptions { resultCallback = HandleShowResult });
	}

	void HandleShowResult(ShowResult _result)
	{
		if (_result != ShowResult.Finished)
		{
			return;
		}
		// One reward per action set.
		UnityAction<int> action = m_RewardAction;
		m_RewardAction = null;
		if (action != null)
		{
			action(m_RewardCount);
		}
	}
}
