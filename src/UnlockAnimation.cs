/*
 * Sets the Animator bool AnimState true on each enable, caching the Animator on first use;
 * animation events then play "SalmonFanfare" and set AnimState false.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnlockAnimation : MonoBehaviour {
	private Animator m_Anim;

	private void OnEnable() {
		if (m_Anim == null) {
			m_Anim = GetComponent<Animator> ();
		}

		//開始
		m_Anim.SetBool ("AnimState", true);
	}

	//Animationイベント
	public void ShotOpenSE() {
		//開始音再生
		AudioAssistant.Shot("SalmonFanfare");
	}

	//Animationイベント
	public void AnimEnd() {
		//終了
		m_Anim.SetBool ("AnimState", false);
	}
}
