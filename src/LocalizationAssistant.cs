using System.Collections.Generic;
using UnityEngine;
using AutoLocalization;

/// <summary>
/// The languages the player can pick, and the switch to one of them through LocalizationData.
/// </summary>
public class LocalizationAssistant : MonoBehaviour
{
	public static LocalizationAssistant main;

	public List<AvailableLanguage> languages = new List<AvailableLanguage>();

	public AvailableLanguage current_language
	{
		get { return LocalizationData.Entity.CurrentLanguage; }
	}

	void Awake()
	{
		main = this;
	}

	/// <summary>Texts that read LocalizationData show the new language from their next refresh.</summary>
	public void LearnLanguage(AvailableLanguage language)
	{
		if (!languages.Contains(language))
		{
			Debug.LogWarning("LocalizationAssistant: language not offered " + language);
			return;
		}
		LocalizationData.Entity.ChangeLanguage(language);
	}
}
