using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Holds the door levels that close each area, and runs the actions a door sets on the Door
/// page's flower and crown buttons.
/// </summary>
public class DoorAssistant : MonoBehaviour {

	public static DoorAssistant main;

	public int[] doorlockLevels = new int[0];

	[SerializeField]
	Button m_flowerButton = null;
	[SerializeField]
	Button m_diamondButton = null;

	UnityAction m_flowerAction;
	UnityAction m_diamondAction;

	void Awake() {
		main = this;
		m_flowerButton.onClick.AddListener(PushFlower);
		m_diamondButton.onClick.AddListener(PushDiamond);
	}

	/// <summary>
	/// The index of the first door at or above the current level; doorlockLevels.Length past the
	/// last door.
	/// </summary>
	public int GetCurrentDoorNumber() {
		int current = ProfileAssistant.main.local_profile.current_level;
		for (int i = 0; i < doorlockLevels.Length; i++) {
			if (current <= doorlockLevels[i]) {
				return i;
			}
		}
		return doorlockLevels.Length;
	}

	public void Reset() {
		m_flowerAction = null;
		m_diamondAction = null;
	}

	public void SetFlower(UnityAction _action) {
		m_flowerAction += _action;
	}

	public void SetDiamond(UnityAction _action) {
		m_diamondAction += _action;
	}

	void PushFlower() {
		if (m_flowerAction != null) {
			m_flowerAction();
		}
	}

	void PushDiamond() {
		if (m_diamondAction != null) {
			m_diamondAction();
		}
	}
}
