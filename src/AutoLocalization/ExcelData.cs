/*
 * One spreadsheet row of localized strings: LocalizationData treats the first entry as the lookup
 * key and reads later entries by language value.
 */
using System.Collections.Generic;

namespace AutoLocalization
{
    [System.Serializable]
    public class ExcelData
    {
        public List<string> DataList = new List<string>();
    }
}
