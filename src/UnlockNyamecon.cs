/*
 * On enable, copies the static sprites MapDoor.m_topSprite and MapDoor.m_underSprite into the two
 * images.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockNyamecon : MonoBehaviour {
	[SerializeField]
	private Image m_topNyameconImage = null;
	[SerializeField]
	private Image m_underNyameconImage = null;

	void OnEnable () {
		m_topNyameconImage.sprite = MapDoor.m_topSprite;
		m_underNyameconImage.sprite = MapDoor.m_underSprite;
	}
}
