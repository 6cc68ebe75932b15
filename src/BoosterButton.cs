using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A booster button of the Field page: a press puts the booster's object into the scene when the
/// player has one of its companions (the object spends it once used) and shows the page whose
/// DeleateAllBurst can call the booster off while it waits for its chip.
/// </summary>
[RequireComponent(typeof(Button))]
public class BoosterButton : TutorialEventObject
{
	[SerializeField]
	private string m_ItemID = "salmon0";
	[SerializeField]
	private string m_BoosterName = "BoosterBomb";
	[SerializeField]
	private string m_WaitPage = "Booster";

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(Press);
	}

	void OnEnable()
	{
		CheckBoosterCounter();
	}

	void Update()
	{
		CheckBoosterCounter();
	}

	/// <summary>
	/// Shows the count only while there is something to count.
	/// </summary>
	public void CheckBoosterCounter()
	{
		Transform counter = transform.Find("CounterBR/CounterMask>0");
		if (counter)
			counter.gameObject.SetActive(ProfileAssistant.main.local_profile[m_ItemID] > 0);
	}

	public void Press()
	{
		SessionAssistant session = SessionAssistant.main;
		if (!session || !session.isPlaying || FindObjectOfType<IBoosterLogic>())
			return;
		if (ProfileAssistant.main.local_profile[m_ItemID] <= 0)
			return;
		TutorialActionPlay();
		if (ContentAssistant.main.GetItem(m_BoosterName))
			UIAssistant.main.ShowPage(m_WaitPage);
	}
}
