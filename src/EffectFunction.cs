/*
 * Sets the particle renderer's sorting from its position through SortingLayer.SortingLayerY, then
 * destroys the object once the particle system stops playing.
 */
using UnityEngine;

public class EffectFunction : MonoBehaviour {
	private ParticleSystem m_particle;
	
	void Start () {
		m_particle = gameObject.GetComponent<ParticleSystem>();
		Renderer r = m_particle.GetComponent<Renderer>();

		SortingLayer.SortingLayerY(transform.position, r, 0);
	}
	
	void Update () {
		if (!m_particle.isPlaying) {
			Destroy(gameObject);
		}
	}
}
