/*
 * Shows the localized loading label followed by 0 to 3 dots, changing every 0.2 seconds, so a full
 * cycle lasts 0.8 seconds. Disabling stops the coroutine. m_LoadingNumber keeps its value, so
 * after re-enabling the dots resume from where they stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingText : MonoBehaviour
{
    private Text m_Text;
    private int m_LoadingNumber;

    private void Awake()
    {
        m_Text = GetComponent<Text>();
    }

    private void OnEnable()
    {
        StartCoroutine(LoadingCoroutine());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// "＊＊＊"表記をつくり、再生する
    /// メインメニューのバブでのプレイを表現する
    /// </summary>
    /// <returns>The coroutine.</returns>
    private IEnumerator LoadingCoroutine()
    {
        while(true)
        {
            UpdateLoadText(m_LoadingNumber);
            m_LoadingNumber++;
            // Counts 0, 1, 2, 3 and back to 0, which matches the four cases in UpdateLoadText.
            if (m_LoadingNumber > 3)
            {
                m_LoadingNumber = 0;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// 数値に応じて文字を更新するメソッド
    /// </summary>
    /// <param name="_number">入力数値</param>"
    private void UpdateLoadText(int _number)
    {
        // Any value outside 0 to 3 leaves the text unchanged.
        switch(_number)
        {
            case 0:
                m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_Loading);
                break;
            case 1:
                m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_Loading) + ".";
                break;
            case 2:
                m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_Loading) + "..";
                break;
            case 3:
                m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_Loading) + "...";
                break;
        }
    }
}
