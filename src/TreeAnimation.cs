/*
 * Swings the object about its Y axis between rotations m_distance degrees either side of its
 * start. Start sets each child sprite's sorting order from -y, maps each Anime value to MoveLeft
 * or MoveRight, and seeds the timer with m_startAnimTime so trees can start out of phase. Each
 * move eases across the pair along m_animCurve and, once the fraction passes 1, zeroes the timer
 * and switches step.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreeAnimation : MonoBehaviour {

	private enum Anime {
		RIGHT,
		LEFT
	}

	//基本情報
	[SerializeField]
	private float m_startAnimTime = 0.0f;
	[SerializeField]
	private float m_distance = 30.0f;						//キーフレーム間の距離
	[SerializeField]
	private float m_animTime = 1.0f;						//キーフレーム間の移動時間
	[SerializeField]
	private AnimationCurve m_animCurve = null;				//キーフレーム間のアニメーションカーブ

	//内部情報
	private SpriteRenderer[] m_bgs;					//スプライトレンダラー
	private Quaternion m_q1;						//AnimKeyFrame(1)
	private Quaternion m_q2;						//AnimKeyFrame(2)
	private float m_time;							//タイマー
	private Anime step = Anime.RIGHT;				//1回ブランコが完了した時の位置

	//デリゲートをDictionaryで告知し回転を管理
	delegate void AnimMethods();
	private Dictionary<Anime, AnimMethods> m_animes = new Dictionary<Anime, AnimMethods>();

	//初期化
	private void Start() {
		m_bgs = gameObject.GetComponentsInChildren<SpriteRenderer>();
		//夜の影やアニメを画像レベルでレンダリング順を指定
		for (int i = 0; i < m_bgs.Length; i++) {
			m_bgs[i].sortingOrder = -(int)transform.position.y;
		}

		//メソッドたちを辞書に
		m_animes.Add(Anime.LEFT, MoveLeft);
		m_animes.Add(Anime.RIGHT, MoveRight);
		//一回転後の位置
		step = Anime.RIGHT;
		//タイマー初期化
		m_time = m_startAnimTime;
		//回転キー入力
		m_q1 = transform.rotation * Quaternion.Euler (0, -m_distance, 0);
		m_q2 = transform.rotation * Quaternion.Euler (0, m_distance, 0);
	}
	
	private void Update() {}

	//一方向回転 右
	private void MoveRight() {
		// With m_animTime 2 and m_time 1, t is 0.5, and the curve's value there sets how far from
		// m_q2 toward m_q1 it turns.
		float t = m_time / m_animTime;
		//補間
		transform.rotation = Quaternion.Lerp(m_q2, m_q1, m_animCurve.Evaluate(t));
		if (t > 1.0f) {
			m_time = 0.0f;
			step = Anime.LEFT;
		}
	}

	//一方向回転 左
	private void MoveLeft() {
		float t = m_time / m_animTime;
		//補間
		transform.rotation = Quaternion.Lerp(m_q1, m_q2, m_animCurve.Evaluate(t));
		if (t > 1.0f) {
			m_time = 0.0f;
			step = Anime.RIGHT;
		}
	}
}
