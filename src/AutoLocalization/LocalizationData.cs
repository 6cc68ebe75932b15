/*
 * Holds the single localization asset: text rows keyed by name, fonts per language, and the
 * current language and font counter, both stored in PlayerPrefs. Entity loads it from Resources
 * and runs Init once, which restores the saved language or falls back to the system language, then
 * to the default. Lookups pick a row by key and a column by the current language's enum value.
 * Each setter stores its change and then calls UpdateLocalizer, which raises OnUpdateLocalizer at
 * run time or pushes UpdateUI to LocalizerInterface components in the editor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace AutoLocalization
{
    [CreateAssetMenu(fileName = "LocalizationData", menuName = "AutoLocalization/LocalizationData")]
    public class LocalizationData : SingletonScriptableObject<LocalizationData>
    {
        /// <summary>
        /// Starts with an empty handler so Invoke has a target even when nothing has subscribed.
        /// </summary>
        public event Action OnUpdateLocalizer = () => { };

        public List<FontData> FontDataList = new List<FontData>();
        public List<ExcelData> ExcelDataList = new List<ExcelData>();

        private AvailableLanguage _currentLanguage;
        private int _fontCounter;

        public AvailableLanguage CurrentLanguage { get { return _currentLanguage; } }
        public int FontCounter { get { return _fontCounter; } }
        /// <summary>
        /// The AvailableLanguage member whose underlying value is 1, used whenever a saved or
        /// system language is not a member name.
        /// </summary>
        public AvailableLanguage DefaultLanguage { get { return (AvailableLanguage)Enum.ToObject(typeof(AvailableLanguage), 1); } }

        const string CURRENT_LANGUAGE_SAVE_KEY = "UNI_LOCALIZATION_CURRENT_LANGUAGE_SAVE_KEY";
        const string CURRENT_FONT_COUNTER_SAVE_KEY = "UNI_LOCALIZATION_CURRENT_FONT_SAVE_KEY";
        const string CURRENT_FONT_DATA_SAVE_KEY = "UNI_LOCALIZATION_CURRENT_FONTDATA_SAVE_KEY";

        protected override void Init()
        {
            base.Init();

            // A saved name wins; with nothing saved, the system language name is tried, and an
            // unsupported one falls back to DefaultLanguage below.
            var language = PlayerPrefs.GetString(CURRENT_LANGUAGE_SAVE_KEY, Application.systemLanguage.ToString());

            if (!IsAvailableLanguage(language))
            {
                language = DefaultLanguage.ToString();
            }

            // Enum.Parse cannot fail here because the name was just checked against the enum's
            // member names.
            _currentLanguage = (AvailableLanguage)Enum.Parse(typeof(AvailableLanguage), language);
            // Defaults to 1 when nothing is saved, matching the lower bound ChangeFontCounter
            // enforces.
            _fontCounter = PlayerPrefs.GetInt(CURRENT_FONT_COUNTER_SAVE_KEY, 1);
        }

        bool IsAvailableLanguage(string languageName)
        {
            foreach (var availableLanguages in Enum.GetValues(typeof(AvailableLanguage)))
            {
                // Compares member names case-sensitively against the stored or system language
                // string.
                if (availableLanguages.ToString() == languageName)
                {
                    return true;
                }
            }
            return false;
        }

        ExcelData GetExcelData(string key)
        {
            foreach (var ed in ExcelDataList)
            {
                // The first cell of a row is its key; the first matching row wins, so a later row
                // with the same key is never returned.
                if (ed.DataList[0] == key)
                {
                    return ed;
                }
            }

            Debug.LogError(string.Format("No data found.(Key : {0}, DataName : {1})", key, this.name));

            // Callers that read DataList from this null, such as GetAllText, throw after the error
            // is logged.
            return null;
        }

        public List<string> GetAllText(LocalizedTextKey key)
        {
            return GetExcelData(key.ToString()).DataList;
        }

        public string GetLocalizedText(LocalizedTextKey key)
        {
            // The column index is the language's enum value, since column 0 holds the key; a
            // language with value 2 returns DataList[2].
            return GetAllText(key)[(int)_currentLanguage];
        }

        public List<Font> GetFont(AvailableLanguage language)
        {
            foreach (var fd in FontDataList)
            {
                if (fd.Language == language)
                {
                    return fd.Font;
                }
            }
            return null;
        }

        /// <summary>
        /// Falls back to the default language's fonts when the current one has no entry; the result
        /// is still null if neither has one.
        /// </summary>
        public List<Font> GetLocalizedFont()
        {
            var fonts = GetFont(CurrentLanguage);
            if (fonts == null)
            {
                return GetFont(DefaultLanguage);
            }
            return fonts;
        }

        public void SetFont(AvailableLanguage language, List<Font> font)
        {
            FontData fd = null;
            // Every entry for the language is updated, not just the first; a new entry is added
            // only when none matched.
            foreach (var f in FontDataList)
            {
                if (f.Language == language)
                {
                    fd = f;
                    fd.Font = font;
                }
            }

            if (fd == null)
            {
                FontDataList.Add(new FontData(language, font));
            }

            UpdateLocalizer();
        }

        public void ChangeLanguage(AvailableLanguage newLanguage)
        {
            _currentLanguage = newLanguage;
            PlayerPrefs.SetString(CURRENT_LANGUAGE_SAVE_KEY, _currentLanguage.ToString());
            UpdateLocalizer();
        }

        public void ChangeFontCounter(int _counter)
        {
            // Zero or negative values are clamped, so ChangeFontCounter(-3) stores 1.
            if (_counter <= 0)
            {
                _counter = 1;
            }
            _fontCounter = _counter;
            PlayerPrefs.SetInt(CURRENT_FONT_COUNTER_SAVE_KEY, _fontCounter);
            UpdateLocalizer();
        }

        public void UpdateLocalizer()
        {
            if (Application.isPlaying)
            {
                OnUpdateLocalizer.Invoke();
            }
            else
            {
                // Outside play mode the event is not raised; instead every loaded GameObject,
                // inactive ones included, gets UpdateUI on each component implementing
                // LocalizerInterface.
                foreach (GameObject obj in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
                {
                    ExecuteEvents.Execute<LocalizerInterface>(obj, null, (reciever, eventData) => reciever.UpdateUI());
                }
            }
        }
    }
}
