/*
 * Picks one of two inspector lists by PowerType cast to int, in the order Awake adds them (0
 * m_moveCount, 1 m_score), then indexes it by PowerLevel; type 1 with level 2 returns m_score[2].
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomItemPowerAssistant : MonoBehaviour {
	
	[SerializeField]
	private List<int> m_moveCount = null;
	[SerializeField]
	private List<int> m_score = null;

	private List<List<int>> m_value = new List<List<int>>();

	private void Awake() {
		//PowerTypeの順に
		m_value.Add(m_moveCount);
		m_value.Add(m_score);
	}

	//PowerTypeを渡すとPowerLevelに合わせた値を返す
	public int GetMoveCount(PowerType _type, PowerLevel _level) {
		return m_value[(int)_type][(int)_level];
	}
}
