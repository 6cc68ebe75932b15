/*
 * Shows or hides a child Text used as a new-item marker, either directly or from an item's
 * isChecked flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Room
{
	public class RoomNewIcon : MonoBehaviour
	{
		[ SerializeField ]
		string m_objectType = "none";
		Text m_text;

		void Awake()
		{
			m_text = transform.GetComponentInChildren< Text >();
		}

		void Update(){}

		public void Init(RoomItem _item)
		{
			bool[] newIconBooleans = { true, false };
			// isChecked 0 shows the text and 1 hides it; any other value falls outside the array
			// and throws.
			m_text.enabled = newIconBooleans[_item.Status.isChecked];
		}

		public void Show(){ m_text.enabled = true; }
		public void Hide(){ m_text.enabled = false; }
	}
}
