/// <summary>
/// A view whose texts follow the current language.
/// </summary>
public interface ILanguage
{
    void OnLanguageChange(LanguageType languageType);
}
