/*
 * Each time it is enabled, plays one randomly picked sound name from m_SE through
 * AudioAssistant.Shot.
 */
using UnityEngine;

public class TransitionSE : MonoBehaviour {
	[SerializeField]
	private string[] m_SE = null;

	private void OnEnable() {
		RandomPlay();
	}

	private void RandomPlay() {
		int i = Random.Range(0, m_SE.Length);
		AudioAssistant.Shot(m_SE[i]);
	}
}
