/*
 * Covers a door with two cloud sprites that fade and slide apart once the profile's current level
 * passes doorLevel. A door already passed at Start is simply deactivated; one passed while active
 * plays the two-second animation once, guarded by m_isDelete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Door : MonoBehaviour {
	[SerializeField]
	private Transform m_cloudR = null;
	[SerializeField]
	private Transform m_cloudL = null;
	[SerializeField]
	private float m_moveDistance = 5.0f;
	private Vector3 m_cloudPosR;
	private Vector3 m_cloudPosL;

	public int doorLevel;
	private bool m_isDelete;

	private void Start() {
		SpriteRenderer spriteR = m_cloudR.GetComponent<SpriteRenderer>();
		SpriteRenderer spriteL = m_cloudL.GetComponent<SpriteRenderer>();

		// Lower doors draw in front: y = 3.7 gives order -3, since the int cast truncates toward
		// zero.
		int order = -(int)transform.position.y;
		spriteL.sortingOrder = order; 
		spriteR.sortingOrder = order; 
		m_isDelete = false;

		//保存されている情報より現在のドアーの番号よりステージの情報が大きかったら消す
		if (ProfileAssistant.main.local_profile.current_level > doorLevel) {
			gameObject.SetActive(false);
			m_isDelete = true;
		}

		m_cloudPosL = m_cloudL.position;
		m_cloudPosR = m_cloudR.position; 
	}

	private void Update() {
		//デバッグ用
		if (Input.GetKeyDown(KeyCode.F1)) {
			Visible();
		}

		// The F1 check above runs before this guard and can start the animation again.
		if (m_isDelete) {
			return;
		}
		else if (ProfileAssistant.main.local_profile.current_level > doorLevel) {
			Visible();
			m_isDelete = true;
		}
	}

	public void Visible() {
		StartCoroutine(DeleteAnim(2));
	}

	//雲を動かしながら徐々に消していく
	IEnumerator DeleteAnim(int _time) {
		// _time of 2 gives 120 steps, each waiting one frame's deltaTime; the last step uses fTime
		// 119/120, so alpha ends just above zero before the object is deactivated.
		float time = _time * 60;

		for (float t = 0; t < time; t++) {
			SpriteRenderer spriteR = m_cloudR.GetComponent<SpriteRenderer>();
			SpriteRenderer spriteL = m_cloudL.GetComponent<SpriteRenderer>();

			Color colorR = spriteR.color;
			Color colorL = spriteL.color;

			//色の透明度を上げていく
			float fTime = t / time;
			float alpha = Lerp.F_Lerp(1.0f, 0.0f, fTime);
		
			//雲を動かす
			Vector3 positionL = Vector3.Lerp(m_cloudPosL, m_cloudPosL + new Vector3(-m_moveDistance, 0.0f, 0.0f), fTime);
			Vector3 positionR = Vector3.Lerp(m_cloudPosR, m_cloudPosR + new Vector3( m_moveDistance, 0.0f, 0.0f), fTime);

			//代入
			colorR.a = alpha;
			colorL.a = alpha;
			spriteR.color = colorR;
			spriteL.color = colorL;
			m_cloudL.position = positionL;
			m_cloudR.position = positionR;
			yield return new WaitForSeconds(Time.deltaTime);
		}

		//終わったら非表示
		gameObject.SetActive(false);

		yield break;
	}
}
