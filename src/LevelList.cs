/*
 * Publishes itself as main and keeps one LevelMap active at a time. OpenMap clamps the index,
 * hides all maps, shows the chosen one and warps it to the profile's current level; NextMap and
 * PreviouseMap lean on that clamp at the ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelList : MonoBehaviour {
	public static LevelList main;

	public int Count {
		get { return m_levelMaps.Count; }
	}

	[SerializeField]
	List<LevelMap> m_levelMaps = null;

	int m_currentMap;

	List<int> m_list = new List<int>();

    void Awake() {
		main = this;
		OpenMap(0);
    }

	public void OpenMap(int _mapNum) {
		// With 3 maps, NextMap from index 2 asks for 3 and stays on 2.
		m_currentMap = Clamp.I_Clamp(_mapNum, 0, m_levelMaps.Count - 1);
		DisableMap();
		LevelMap lMap = m_levelMaps[m_currentMap];
        lMap.gameObject.SetActive(true);
        lMap.WarpLevel(ProfileAssistant.main.local_profile.current_level);
	}
	
	public void NextMap() {
		++m_currentMap;
		OpenMap(m_currentMap);
	}

	public void PreviouseMap() {
		--m_currentMap;
		OpenMap(m_currentMap);
	}

	//全マップ非表示
	void DisableMap() {
        m_levelMaps.ForEach(delegate (LevelMap levelmap) {
            levelmap.gameObject.SetActive(false);
        });
	}

	void Update () {}
}
