/// <summary>
/// ZEventManager ids used by the start screen and the role lock screen (same numbering as EventID).
/// </summary>
public class ZEventTypeList
{
    public static int UserBuff = 1;             // EventID.UPDATE_GAMETYPE: GameType.STARUP starts the run
    public static int playerState = 3;          // EventID.UPDATE_PLAYERTYPE
    public static int ChangeRole = 11;          // EventID.LOCK_ROLE: int role id
    public const int playGameUi_ChangeStarCount = 21;   // EventID.GAME_STAR_COUNT: int star total
    public const int LanguageChange = 24;       // LanguageType
    public const int ZET_OnLanguageChange = 24; // LanguageType
    public const int ADSUCCESS = 25;            // the next-day gift was taken
    public static int ZET_GetMyNextDayGift = 25;
    public const int ChangeRoleCallback = 26;   // Z_gift_Sheet1
    public const int RoleCoin = 27;             // Z_gift_Sheet1
    public const int RoleLock = 28;             // Z_gift_Sheet1
    public const int playGameUi_RefreshStarCount = 29;  // int star total, start screen label
    public const int ResActive_InitStar = 30;
}
