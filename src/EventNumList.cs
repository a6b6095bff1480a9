/// <summary>
/// ZEventManager id of the language change (LanguageType).
/// </summary>
public enum EventNumList
{
    LanguageChange = 24,
}
