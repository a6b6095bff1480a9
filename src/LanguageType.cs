/// <summary>
/// Language of the texts. Stored in PlayerPrefs "CurrentLanguage" as its number (0 when unset); its
/// name is the language table's column (Z_Language: ID, English, Chinese).
/// </summary>
public enum LanguageType
{
    English = 0,
    Chinese = 1,
}
