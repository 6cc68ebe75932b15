using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Starts the maio ads and rewards a fully watched one with the action set for it.
/// </summary>
public class MaioInitializer : MonoBehaviour
{
	[SerializeField]
	private string m_MediaId = "";

	private UnityAction<int> m_RewardAction;
	private int m_RewardCount;

	void Awake()
	{
		Maio.Start(m_MediaId);
	}

	public void SetRewardAction(UnityAction<int> _action, int _count)
	{
		m_RewardAction = _action;
		m_RewardCount = _count;
	}

	public bool GetIsLoad()
	{
		return Maio.CanShow();
	}

	public void ShowMaio()
	{
		if (!GetIsLoad())
		{
			return;
		}
		Maio.OnFinished += OnFinished;
		Maio.Show();
	}

	void OnFinished(bool _skipped)
	{
		Maio.OnFinished -= OnFinished;
		if (_skipped)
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
