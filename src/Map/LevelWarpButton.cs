/*
 * A button labelled with a level number that opens that level's map in LevelList when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Map
{
	public class LevelWarpButton : MonoBehaviour
	{
		LevelList m_levelList;

		Text m_text = null;

		int m_level = 0;

		void Awake ()
		{
			m_text = transform.GetComponentInChildren<Text> ();
		}

		void Start ()
		{
			m_levelList = LevelList.main;
		}

		public void SetStatus (int _level)
		{
			m_level = _level;
			m_text.text = m_level.ToString ();
		}

		public void WarpLevel ()
		{
			// The stored level is one-based, so level 1 opens map index 0.
			m_levelList.OpenMap (m_level - 1);
		}

		void Update ()
		{
	
		}
	}
}
