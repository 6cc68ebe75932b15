/*
 * Pairs a language with its fonts; LocalizationData searches a list of these by language and
 * replaces the font list in place through SetFont.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AutoLocalization
{
[System.Serializable]
public class FontData
{
    public AvailableLanguage Language;
    public List<Font> Font;
    public FontData(AvailableLanguage language, List<Font> font)
    {
        Language = language;
        Font = font;
    }
}
}
