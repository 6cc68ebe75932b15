namespace AutoLocalization
{
    /// <summary>
    /// The value is the column of a language in ExcelData.DataList. Column 0 holds the key, so
    /// Key is not a language; the others carry SystemLanguage names.
    /// </summary>
    public enum AvailableLanguage
    {
        Key = 0,
        English = 1,
        Japanese = 2,
    }
}
