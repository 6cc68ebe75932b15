/*
 * Shows localized opening text for non-Japanese languages, one text per page from 0 to 6, and
 * moves the page with Next and Prev, each clamped to that range. In Japanese the object switches
 * itself off at Start, so its text is never shown.
 */
using UnityEngine;
using AutoLocalization;
using UnityEngine.UI;

/// <summary>
/// オープニングのローカライズ用
/// </summary>
public class OpeningLocalize : MonoBehaviour {

	/// <summary>
	/// テキスト表示用オブジェクト
	/// </summary>
	public Text m_LocalizeText;

	/// <summary>
	/// ローカライズページ番号
	/// </summary>
	private int m_LocalizePageNumber;

	/// <summary>
	/// ローカライズを行うか判定のメンバ変数
	/// </summary>
	/// <value><c>true</c> if m_localize switch; otherwise, <c>false</c>.</value>
	public bool m_LocalizeSwitch{ get; private set; }

	// Use this for initialization
	void Start () {
		LocalizeChceck();
	}

	/// <summary>
	/// ローカライズの確認
	/// </summary>
	void LocalizeChceck()
	{
		// The language is checked once, at Start; later language changes are not picked up here.
		if(SingletonScriptableObject<LocalizationData>.Entity.CurrentLanguage != AvailableLanguage.Japanese)
		{
			m_LocalizeSwitch = true;
			m_LocalizePageNumber = 0;
			
			UpdateLocalizePage();
		}else{
			m_LocalizeSwitch = false;
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 表示の入れ替え
	/// </summary>
	void UpdateLocalizePage()
	{
		// Page numbers map one-to-one onto OP_Page1 to OP_Page7; any other number leaves the text
		// unchanged.
		switch(m_LocalizePageNumber)
		{
		case 0:
			m_LocalizeText.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.OP_Page1);
			break;
		case 1:
			m_LocalizeText.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.OP_Page2);
			break;
		case 2:
			m_LocalizeText.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.OP_Page3);
			break;
		case 3:
			m_LocalizeText.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.OP_Page4);
			break;
		case 4:
			m_LocalizeText.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.OP_Page5);
			break;
		case 5:
			m_LocalizeText.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.OP_Page6);
			break;
		case 6:
			m_LocalizeText.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.OP_Page7);
			break;
		}
	}
	
	/// <summary>
	/// 次のページ表示
	/// </summary>
	public void Next()
	{
		m_LocalizePageNumber ++;

		// Clamped to the last case, so Next on page 6 stays on 6 and rewrites the same text.
		if(m_LocalizePageNumber > 6)
			m_LocalizePageNumber = 6;

		UpdateLocalizePage();
	}

	/// <summary>
	/// 前のページ表示
	/// </summary>
	public void Prev()
	{
		m_LocalizePageNumber --;
		
		// Clamped to page 0 the same way.
		if(m_LocalizePageNumber < 0)
			m_LocalizePageNumber = 0;
		
		UpdateLocalizePage();
	}
}
