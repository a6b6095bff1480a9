/// <summary>
/// Ids used by the cannons (ZSBoomAbstract). OnProcessCannonEvent, GetUseItem, chargeCountDown and
/// OnLevelOver are ZEventManager ids (the same numbers as EventID); the others are the EventNameList
/// triggers that a cannon registers through EventRegistrar and receives in OnTriggerEvent.
/// </summary>
public enum EventList
{
    OnProcessCannonEvent = 2,   // EventID.UPDATE_CANNON
    chargeCountDown = 7,        // EventID.UPDATE_BOMB
    OnLevelOver = 4,            // EventID.PLAYER_CRASH
    GetUseItem = 19,
    PlayerEMISSION = EventNameList.e_PlayerEMISSION,
    ArriveLadderTarget = EventNameList.e_ArriveLadderTarget,
    OnPlayerDeath = EventNameList.OnPlayerDeath,
    OnPausePlayer = EventNameList.e_PausePlayer,
    OnPauseCannon = EventNameList.On_PauseCannon,
    On_RefreshSafeAnimation = EventNameList.On_RefreshSafeAnimation,
    On_Refresh_SpeedSlow = EventNameList.On_Refresh_SpeedSlow,
}
