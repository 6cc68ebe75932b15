using System.Collections.Generic;
using UnityEngine;
using AutoLocalization;

/// <summary>
/// The sprite of an image in each language; a language without one uses the default language's.
/// </summary>
public class ImageLocalizer : MonoBehaviour
{
	[System.Serializable]
	public class LocalizedSprite
	{
		public AvailableLanguage language;
		public Sprite sprite;
	}

	public List<LocalizedSprite> sprites = new List<LocalizedSprite>();

	public Sprite GetSprite(AvailableLanguage _language)
	{
		LocalizedSprite found = sprites.Find(x => x.language == _language);
		if (found == null)
		{
			found = sprites.Find(x => x.language == LocalizationData.Entity.DefaultLanguage);
		}
		return found == null ? null : found.sprite;
	}
}
