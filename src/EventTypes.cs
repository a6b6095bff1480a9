/// <summary>
/// ZEventManager ids: language change (LanguageType), star total (EventID.GAME_STAR_COUNT) and theme
/// change (EventID.UpdateThemeType).
/// </summary>
public enum EventTypes
{
    Theme_ChangeTheme = 16,
    Player_AddStar = 21,
    Language_Change = 24,
}
