/*
 * Publishes itself as main and hands out CherryTimer items from ContentAssistant, growing its list
 * on demand so the requested index exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelCherryAssistant : MonoBehaviour {
	public static LevelCherryAssistant main;

	public int currentLevel;

	[SerializeField]
	private int m_createNum = 0;
	private List<CherryTimer> m_cherryTimer = new List<CherryTimer>();

	public CherryTimer GetCherryTimer(int _index) {

		int count = m_cherryTimer.Count;

		//要素がなかったら製作する
		if (count == 0) {
			CreateCherryTimer(1);
		}

		//配列数をオーバーした時要素を増やす
		if (_index >= count) {
			// count is read before the empty-list fill, so from 0 timers index 2 first adds 1,
			// then 2 - (0 - 1) = 3 more, leaving 4; a negative index falls back to 0.
			int n = _index - (count - 1);
			CreateCherryTimer(n);
		}
			
		_index = Mathf.Max(_index, 0);

		return m_cherryTimer[_index];
	}

	private void Awake() {
		main = this;
		currentLevel = 1;
	}

	private void Start() {}
	private void Update() {}

	private void CreateCherryTimer(int _num) {
		for (int i = 0; i < _num; i++) {
			m_cherryTimer.Add(ContentAssistant.main.GetItem<CherryTimer>("CherryTimer"));
		}
	}
}
