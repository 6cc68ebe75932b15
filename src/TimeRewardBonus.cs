/*
 * Offers one reward per time slot through m_RewardImage. TIME_REWARD stores a stage: 0 never
 * claimed, 2 claimed before 18:00, 3 from 18:00, 4 from 22:00. OnEnable reads it and CheckReward
 * shows the image when the current hour opens a slot the stage has not reached; claiming runs
 * GetReward, which sends a random item and writes the new stage. CheckAdVideo updates the button's
 * interactable state from ad availability every two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;
using AutoLocalization;

public class TimeRewardBonus : MonoBehaviour {
	[SerializeField]
	private RewardTreasure		m_RewardTreasure = null;
	[SerializeField]
	private GameObject			m_RewardImage = null;
	[SerializeField]
	private Button				m_button = null;
	 
	private int					m_reward;

	private const string TIME_REWARD_KEY = "TIME_REWARD";
	private const int MORNING_REWARD = 7;
	private const int EVENING_REWARD = 18;
	private const int NIGHT_REWARD = 22;

	private UnityAdManager m_UnityAd;
	

	private void Start() {
		StartCoroutine (CheckAdVideo());
	}

	private void OnEnable() {
		
		// No reward image while a session is playing or waiting.
		if (SessionAssistant.main.isPlaying || SessionAssistant.main.wait) {
			m_RewardImage.SetActive(false);
			return;
		}

		//初期値 0

		m_reward = PlayerPrefs.GetInt(TIME_REWARD_KEY);
		// CheckReward runs for its effect on the image; its result is not used.
		if (CheckReward()) {
		}
	}

	IEnumerator CheckAdVideo() {
		while(true) {
			// Japanese uses Maio; other languages use a UnityAdManager found once and then cached.
			if (LocalizationData.Entity.CurrentLanguage == AvailableLanguage.Japanese) {
				m_button.interactable = Maio.CanShow();
			}
			else {
				if (m_UnityAd == null) {
			    	m_UnityAd = GameObject.FindObjectOfType<UnityAdManager>().GetComponent<UnityAdManager>();
			    }

                if (m_UnityAd.GetIsLoad()) {
      				m_button.interactable = true;
				}
				else {
					m_button.interactable = false;
				}
			}

			yield return new WaitForSeconds(2.0f);
		}
	}

	private void Update() {
	}

	public void SetTimeBonus() {
		m_RewardTreasure.SetTreasure(GetReward, 0);
	}

	private bool CheckReward() {
		// Stage 0 always shows the image; the 1 set here stays in memory only.
		if (m_reward == 0) {
			//誰も取ったことがない場合
			m_reward = 1;
			m_RewardImage.SetActive(true);
			return true;
		}

		System.DateTime dt = System.DateTime.Now;

		// Example: a claim at 19:00 stores 3; at 22:30 this passes since 3 <= 3, and after that
		// claim stage 4 fails all three checks. A claim at 08:00 stores 2, which passes nothing
		// until hour 18.
		if (dt.Hour >= TimeRewardBonus.NIGHT_REWARD && m_reward <= 3) {
			m_RewardImage.SetActive(true);
			return true;
		}

		if (dt.Hour >= TimeRewardBonus.EVENING_REWARD && m_reward <= 2) {
			m_RewardImage.SetActive(true);
			return true;
		}

		if (dt.Hour >= TimeRewardBonus.MORNING_REWARD && m_reward <= 1) {
			m_RewardImage.SetActive(true);
			return true;
		}

		m_RewardImage.SetActive(false);
		return false;
	}

	private void SendItem() {
		// Integer Random.Range excludes 10, so 9 gives five diamonds, 7 to 8 one diamond, 4 to 6
		// 500 cherries and 0 to 3 250 cherries.
		int rnd = Random.Range(0, 10);
		if (rnd == 9) {
			//クラウン5個　10%
			MessageAssistant.main.SetMessageBox(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBHead) + " " + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageCrown), 5, ItemType.diamond);
		}
		else if (rnd >= 7) {
			//クラウン1個　20%
			MessageAssistant.main.SetMessageBox(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBHead) + " " + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageCrown), 1, ItemType.diamond);
		}
		else if (rnd >= 4) {
			//ポン　500個 30%
			MessageAssistant.main.SetMessageBox(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBHead) + " " + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessagePon), 500, ItemType.cherry);
		}
		else {
			//ポン　250個 40%
			MessageAssistant.main.SetMessageBox(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBHead) + " " + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessagePon), 250, ItemType.cherry);
		}
	}

	private void DebugItem() {
		int rnd = Random.Range(0, 10);
		if (rnd == 9) {
			//クラウン5個　10%
			Debug.Log("クラウン5個");
		}
		else if (rnd >= 7) {
			//クラウン1個　20%
			Debug.Log("クラウン1個");
		}
		else if (rnd >= 4) {
			//ポン　500個 30%
			Debug.Log("ポン500個");
		}
		else {
			//ポン　250個 40%
			Debug.Log("ポン250個");
		}
	}

	/// <summary>
	/// Runs in GetReward after the item is sent; the stage written here decides which later slots
	/// CheckReward still opens.
	/// </summary>
	private void SetBonusTime() {
		System.DateTime dt = System.DateTime.Now;
		if (dt.Hour >= TimeRewardBonus.NIGHT_REWARD) {
			PlayerPrefs.SetInt(TIME_REWARD_KEY, 4);
		}
		else if (dt.Hour >= TimeRewardBonus.EVENING_REWARD) {
			PlayerPrefs.SetInt(TIME_REWARD_KEY, 3);
		}
		else {
			PlayerPrefs.SetInt(TIME_REWARD_KEY, 2);
		}
	}

	/***** Treasureイベント *****/
	private void GetReward(int _i) {
		//メールボックスにアイテム送信
		SendItem();
		//次のログボ受け取り時間設定
		SetBonusTime();
		//レベルリストへ遷移
		UIAssistant.main.AddPageHistory("LevelList");
		//アイテムゲットした通知
		MessageAssistant.main.EnterMessage(MessageAssistant.main.m_ItemSprites[0],0, 
			LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxGetCrown)   + "\n" + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxCheckBox));
		//自身を非表示
		m_RewardImage.SetActive(false);
		//イベントに送信
		// Analytics event "TimeRewardBonus" with Open=true, sent on every claim.
		Dictionary<string, object> d = new Dictionary<string, object>(){
			{"Open", true}
		};
		Analytics.CustomEvent("TimeRewardBonus", d);
	}
}
