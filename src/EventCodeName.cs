/// <summary>
/// ZEventManager id of the language change (LanguageType).
/// </summary>
public enum EventCodeName
{
    onLanguageChange = 24,
}
