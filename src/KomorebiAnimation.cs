/*
 * Staggers animators: each restarts its current state at normalized time i times m_animOffset, so
 * 0.25 starts the third one at 0.5.
 */
using UnityEngine;

public class KomorebiAnimation : MonoBehaviour {
	[SerializeField]
	private Animator[] m_anims = null;
	[SerializeField]
	private float m_animOffset = 0.0f;
	/// <summary>
	/// Sized ten, so m_anims may hold at most ten animators.
	/// </summary>
	private AnimatorStateInfo[] info = new AnimatorStateInfo[10];

	private void Start() {
		for (int i = 0; i < m_anims.Length; i++) {
			Animator anim = m_anims[i];
			anim.StopPlayback();
			info[i] = anim.GetCurrentAnimatorStateInfo(0);
			anim.Play(info[i].shortNameHash, -1, i * m_animOffset);
		}
	}

	private void Update() {
	}
}
