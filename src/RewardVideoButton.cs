/*
 * Enables the reward video button only when an ad is ready. For Japanese it asks Maio.CanShow; for
 * other languages it asks a UnityAdManager found in the scene and cached on first use.
 */
using UnityEngine;
using UnityEngine.UI;
using AutoLocalization;
using UnityEngine.Advertisements;

public class RewardVideoButton : MonoBehaviour
{
    Button m_button;
    UnityAdManager m_UnityAd;


    void Awake()
    {
        m_button = GetComponent<Button>();
    }

    private void OnEnable()
    {
        if (SingletonScriptableObject<LocalizationData>.Entity.CurrentLanguage == AvailableLanguage.Japanese)
        {
            m_button.interactable = Maio.CanShow();
        }
        else
        {
            if (m_UnityAd == null)
            {
                // Searched for once and cached, so later enables reuse the same manager.
                m_UnityAd = FindObjectOfType<UnityAdManager>().GetComponent<UnityAdManager>();
                
            }

            if (m_UnityAd.GetIsLoad() == true)
            {
                m_button.interactable = true;
            }
            else
            {
                m_button.interactable = false;
            }
        }
    }
}
