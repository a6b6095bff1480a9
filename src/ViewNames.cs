/*
 * String keys used to open, close, query and look up view modules, e.g. IsOpened(REPORT_VIEW) and
 * CloseView(UIRoleUnlockViewLimitModule).
 */
using UnityEngine;

public class ViewNames
{
    /// <summary>
    /// Static fields are ordinary strings that could be reassigned at run time; the const entries
    /// at the end are fixed at compile time.
    /// </summary>
    public static string REPORT_VIEW = "ReportViewModule";
    public static string PLAY_VIEW = "PlayViewModule";
    public static string GAME_START_VIEW = "GameStartViewModule";
    public static string TOSCORE = "ToScoreViewModule";
    public static string ROLELOCK = "RoleLockViewModule";
    public static string EXIT_VIEW = "ExitViewModule";
    public static string SETTING = "SettingViewModule";
    public static string SHARE = "ShareViewModule";
    public static string ADVERTISEMENT = "AdvertisementViewModule";
    public static string Chest = "ChestViewModule";
    public static string OPENBOX_VIEW = "OpenBoxViewModule";
    public static string RESPAWN = "RespawnViewModule";
    public static string Role = "RoleViewModule";
    public static string PromptUI = "PromptViewModule";
    public static string TipsUI = "TipsUIViewModule";
    public static string ThemeUI = "ThemeUIViewModule";
    public static string ShopUI = "ShopUI";
    public static string LadderUI = "LadderUI";
    public static string SaleViewModule = "SaleViewModule";
    public static string RoleGiftViewModule = "RoleGiftViewModule";
    public static string SurprisViewModule = "SurprisViewModule";
    public static string LvlUI = "LevelViewModule";
    public static string CustomspassUI = "CustomspassViewModule";
    public static string CustomspassUI_2 = "Customspass_2ViewModule";
    public static string LevelBoxUI = "LevelBoxViewModule";
    public static string ColliderUI = "ColliderViewModule";
    public static string TutorialViewModule = "TutorialViewModule";
    public static string SaleToolsViewModule = "SaleToolsViewModule";
    public static string CustomspassUI_Video = "CustomspassUI_Video";
    public static string SalePopViewModule = "SalePopViewModule";
    /// <summary>
    /// These four values match what the unlock modules' GetName methods return and what the popups
    /// pass to CloseView; each must equal the name the view system registers.
    /// </summary>
    public static string  UIRoleUnlockViewModule="UIRoleUnlockViewModule";
    public static string  UIRoleUnlockViewStarModule="UIRoleUnlockViewStarModule";
    public static string  UIRoleUnlockViewVideoModule="UIRoleUnlockViewVideoModule";
    public static string  UIRoleUnlockViewLimitModule="UIRoleUnlockViewLimitModule";
    public const string BoxWindowUI = "UIBoxWindowView";
    public const string m_TurntableViewModule = "m_TurntableViewModule";
    public const string m_RankingViewModule = "m_RankingViewModule";
    /// <summary>
    /// Same text as the literal that the unlock popups pass to OpenView and GetViewModule.
    /// </summary>
    public const string TurntableTipsViewModule = "TurntableTipsViewModule";
    public const string WarningViewModule = "WarningViewModule";
    public const string LadderInstantViewModule = "LadderInstantViewModule";

}
