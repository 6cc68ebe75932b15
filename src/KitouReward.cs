/*
 * Grants a one-time reward when the app resumes from a pause, but only if the stored share key was
 * 0 when this object was enabled. The flag and the stored key are both cleared before the reward
 * is shown, so later resumes and later enables do not repeat it.
 */
using UnityEngine;
using AutoLocalization;

public class KitouReward : MonoBehaviour
{
    private bool m_RewardFlag;

    private void OnEnable()
    {
        if (PlayerPrefs.GetInt(SNSAssistant.main.KITOU_SHARE_KEY) == 0)
        {
            m_RewardFlag = true;
        }
        else
        {
            m_RewardFlag = false;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Objects that were not armed on enable ignore pauses entirely.
        if (!m_RewardFlag) return;

        if (pauseStatus)
        {
            Debug.Log("applicationWillResignActive or onPause");
        }
        else//状況から脱したとき
        {
            m_RewardFlag = false;
            PlayerPrefs.SetInt(SNSAssistant.main.KITOU_SHARE_KEY, 1);
            Reward();

        }
    }

    private void Reward()
    {
        // Queues a message box carrying the value 1 with the diamond item type, then shows the
        // message using the first item sprite.
        MessageAssistant.main.SetMessageBox(SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageSNSHead) + " " + SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageCrown), 1, ItemType.diamond);
        MessageAssistant.main.EnterMessage(MessageAssistant.main.m_ItemSprites[0], 0, SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxGetCrown) + "\n" + SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxCheckBox));
    }
}
