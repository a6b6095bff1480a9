/// <summary>
/// ZEventManager ids of the game run. ZEventManager ids are one numbering shared by EventID and the
/// other id lists (EventList, EventsType, EventKeys, EventLocalID, EventTypes, ZEventTypeList,
/// ZEventId, EventDefine, EventNumList, EventCodeName): a name in any of them means the same event as
/// that number in the others.
/// PlayViewModule's 31 is a diamond total, which no run event carries.
/// GAME_SPEED_CHANGED is the EventDispatcher trigger that ObstacleGold registers through
/// EventRegistrar, so it carries that trigger's id.
/// </summary>
public enum EventID
{
    UPDATE_GAMETYPE = 1,        // GameType
    UPDATE_CANNON = 2,          // ZSBoomAbstract that caught the player
    UPDATE_PLAYERTYPE = 3,      // PlayerType
    PLAYER_CRASH = 4,           // OverType
    GAME_LOSE = 4,              // OverType, after a death: the player crashes
    UPDATE_LABLESCORE = 5,      // score changed (no value)
    UPDATE_LISTEN = 6,          // bool: input on/off
    UPDATE_BOMB = 7,            // float
    UPDATE_CAMERATYPE = 8,      // CameraType
    WAFTING_SCORE_ADD = 9,      // WaftingScoreData
    NEXT_SCENE = 10,
    LOCK_ROLE = 11,             // int role id
    SELECT_NEXT_ROLE = 12,
    UPDATE_CAMERASIZE = 13,     // CameraSizeType
    On_CloseGiftSelect = 14,
    On_ArriveCannonCount = 15,
    UpdateThemeType = 16,       // ThemeType
    Update_RolePosition = 17,
    GAME_STAR_COUNT = 21,       // int: the new star total
    GAME_GOLD_COUNT = 32,       // int: the new gold total (not 31: PlayViewModule's 31 sets its diamond label, which ViewOpen fills from GetDiamond)
    GAME_SPEED_CHANGED = EventNameList.On_Refresh_SpeedSlow,
}
