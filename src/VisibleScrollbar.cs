/*
 * Shows the two scrollbar images for a quarter second after each EnableScrollBar call, then hides
 * them; another call restarts that window.
 */
using UnityEngine;
using UnityEngine.UI;

public class VisibleScrollbar : MonoBehaviour {
	private const float VISIBLE_TIME = 0.25f;

	[SerializeField]
	private Image m_scrollEnter = null;
	[SerializeField]
	private Image m_scrollUnder = null;

	private float m_visibleTimer;

	private void OnEnable() {
		// Starting at VISIBLE_TIME makes the first Update hide the images.
		m_visibleTimer = VISIBLE_TIME;
	}

	private void Update() {
		if (m_visibleTimer < VISIBLE_TIME) {
			m_visibleTimer += Time.deltaTime;
		}
		else {
			DisableScrollBar();
		}
	}

	public void EnableScrollBar() {
		m_scrollEnter.enabled = true;
		m_scrollUnder.enabled = true;
		m_visibleTimer = 0.0f;
	}

	private void DisableScrollBar() {
		m_scrollEnter.enabled = false;
		m_scrollUnder.enabled = false;
	}
}
