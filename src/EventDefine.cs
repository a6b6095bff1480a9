/// <summary>
/// ZEventManager id of the language change (LanguageType).
/// </summary>
public enum EventDefine
{
    LanguageChange = 24,
}
