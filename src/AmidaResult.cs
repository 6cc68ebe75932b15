/*
 * Shows a fortune result and handles sharing it. SetFortuneResult fills the images and texts, arms
 * m_IsTransmission and marks the share reward unclaimed. SNSTransmission checks reachability,
 * shows the result page, waits for UI animation to finish and shares the lucky day and item text.
 * When the app next resumes from pause while armed, TransmissionReward grants a one-time diamond
 * message if the stored key says it is unclaimed.
 */
using System.Collections;
using System.Collections.Generic;
using AutoLocalization;
using UnityEngine;
using UnityEngine.UI;

public class AmidaResult : MonoBehaviour
{
    [SerializeField]
    private Image m_FortuneRankImage;
    [SerializeField]
    private Image m_AmidaPickCharaImage;
    [SerializeField]
    private Text m_FortuneDay;
    [SerializeField]
    private Text m_FortuneItem;
    [SerializeField]
    private Text m_FortuneEffect;
    [SerializeField]
    private Scrollbar m_Scrollbar;
    [SerializeField]
    private Sprite[] m_RankSprite;
    [SerializeField]
    private Sprite[] m_SitoSprite;

    /// <summary>
    /// Armed by SetFortuneResult and cleared on the first resume, so each result triggers at most
    /// one reward check.
    /// </summary>
    private bool m_IsTransmission;
    /// <summary>
    /// Blocks overlapping shares; it stays true from the start of a share until one second after
    /// the SNS call.
    /// </summary>
    private bool m_IsAmidaShare;

    /// <summary>
    /// PlayerPrefs key where 0 means the reward is unclaimed and 1 means it has been taken.
    /// </summary>
    private const string SNSRewardKey = "SNS_REWARD_KEY";
    public ImageLocalizer m_Ilocal;

    public void SetFortuneResult(int _fortunerank,int _pickNumber,string _fortuneDay,string _fortuneItem,string _fortuneEffect)
    {
     

        // Rank 0 uses a sprite picked by the current language; other ranks index m_RankSprite
        // directly, so the array needs an entry at each nonzero rank used.
        if(_fortunerank == 0)
        {
          m_FortuneRankImage.sprite = m_Ilocal.GetSprite(SingletonScriptableObject<LocalizationData>.Entity.CurrentLanguage);
         
        }
        else
        {
            m_FortuneRankImage.sprite = m_RankSprite[_fortunerank];
        }
        
        m_AmidaPickCharaImage.sprite = m_SitoSprite[_pickNumber];
        m_FortuneDay.text = _fortuneDay;
        m_FortuneItem.text = _fortuneItem;
        m_FortuneEffect.text = _fortuneEffect;

        m_IsTransmission = true;
        m_IsAmidaShare = false;
        m_Scrollbar.value = 1.0f;
        // Writing 0 lets CheckSNSReward grant the reward again, once for each new result.
        PlayerPrefs.SetInt(SNSRewardKey, 0);
    }

    public void SNSTransmission()
    {
        StartCoroutine(SNSTransmissionCoroutine());
    }

    private IEnumerator SNSTransmissionCoroutine()
    {
        if(m_IsAmidaShare)
        {
            yield break;
        }

        switch (Application.internetReachability)
        {
            // With no connection the PingCheck page opens and the coroutine exits before
            // m_IsAmidaShare is set, so the user can try again.
            case NetworkReachability.NotReachable:
                UIAssistant.main.ShowPage("PingCheck");
                yield break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                Debug.Log("キャリアデータネットワーク経由で到達可能");
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                Debug.Log("Wifiまたはケーブル経由で到達可能");
                break;
        }

        m_IsAmidaShare = true;
        UIAssistant.main.ShowPage("AmidaResult");

        // Waits frame by frame until CPanel.uiAnimation reaches 0, so sharing starts only after
        // the page animation ends.
        while (CPanel.uiAnimation > 0)
        {
            yield return 0;
        }
        
        // Text is the localized lucky-day label, the day, the localized lucky-item label and the
        // item, joined in that order.
        SNSAssistant.main.AmidaShare(SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.FT_FortuneSNSLuckyDay) + m_FortuneDay.text + SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.FT_FortuneSNSLuckyItem) + m_FortuneItem.text);

        yield return new WaitForSeconds(1.0f);
        m_IsAmidaShare = false;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if(!m_IsTransmission)
        {
            return;
        }

        // Only a resume (pauseStatus false) while armed does anything; the flag is cleared first
        // so later resumes skip the reward.
        if (pauseStatus) {
            Debug.Log("applicationWillResignActive or onPause");
        } else {
            m_IsTransmission = false;
            TransmissionReward();
        }
    }

    ///<summary>
    /// 報酬受け取り判定
    /// trueで初回報酬を受け取る
    /// falseはすでに受け取っている
    /// </summary>
    private bool CheckSNSReward(string _rewardKey)
    {
        // A missing key or a stored 0 is set to 1 and returns true; a stored 1 returns false.
        if (!PlayerPrefs.HasKey(_rewardKey))
        {
            PlayerPrefs.SetInt(_rewardKey, 1);
            return true;
        }
        else if (PlayerPrefs.GetInt(_rewardKey) == 0)
        {
            PlayerPrefs.SetInt(_rewardKey, 1);
            return true;
        }
        return false;
    }

    private void TransmissionReward()
    {
        if(CheckSNSReward(SNSRewardKey))
        {
            // Grants an amount of 1 of ItemType.diamond along with the localized message.
            MessageAssistant.main.SetMessageBox(SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageSNSHead)
                                                  + " " + SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageCrown),
                                                  1,
                                                  ItemType.diamond);
            MessageAssistant.main.EnterMessage(MessageAssistant.main.m_ItemSprites[0], 0, SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxGetCrown)+ "\n" + SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxCheckBox));
        }
    }
}
