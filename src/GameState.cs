/// <summary>
/// The game state: holds the game controller and connects it to the events it handles.
/// </summary>
public class GameState
{
    /// <summary>
    /// The one controller this state holds; it is set in the constructor, and every registration
    /// below refers to it.
    /// </summary>
    private ZGameController m_gameController;

    /// <summary>
    /// Returns the controller built in the constructor, so callers reach the same instance that the
    /// events are routed to.
    /// </summary>
    public ZGameController GetGameController
    {
        get
        {
            return m_gameController;
        }
    }

    /// <summary>
    /// Building a GameState is what connects the controller to both event systems; events raised
    /// before then don't reach it through these registrations.
    /// </summary>
    public GameState()
    {
        // The controller is built before any registration because each call below passes it or one
        // of its methods; registering first would pass a null.
        m_gameController = ZGameController.Builder();

        // The ZEventManager events of ZGameController.OperateEvent.
        ZEventManager eventSystem = ZEntity<ZEventManager>.GetEntity();
        // Each int ID is registered with the controller itself as the receiver, so one object
        // handles all sixteen IDs.
        eventSystem.EventRegister((int)EventID.UPDATE_PLAYERTYPE, m_gameController);
        eventSystem.EventRegister((int)EventID.UPDATE_CANNON, m_gameController);
        eventSystem.EventRegister((int)EventID.UPDATE_GAMETYPE, m_gameController);
        eventSystem.EventRegister((int)EventID.PLAYER_CRASH, m_gameController);
        eventSystem.EventRegister((int)EventID.UPDATE_LABLESCORE, m_gameController);
        eventSystem.EventRegister((int)EventID.UPDATE_LISTEN, m_gameController);
        eventSystem.EventRegister((int)EventID.UPDATE_BOMB, m_gameController);
        eventSystem.EventRegister((int)EventID.UPDATE_CAMERATYPE, m_gameController);
        eventSystem.EventRegister((int)EventID.UPDATE_CAMERASIZE, m_gameController);
        eventSystem.EventRegister((int)EventID.LOCK_ROLE, m_gameController);
        // This ID comes from EventLocalID rather than EventID; cast to int, it shares the same ID
        // space as the others.
        eventSystem.EventRegister((int)EventLocalID.UNLOCK_ROLE_VIDEO, m_gameController);
        eventSystem.EventRegister((int)EventID.SELECT_NEXT_ROLE, m_gameController);
        eventSystem.EventRegister((int)EventID.On_CloseGiftSelect, m_gameController);
        eventSystem.EventRegister((int)EventID.On_ArriveCannonCount, m_gameController);
        eventSystem.EventRegister((int)EventID.UpdateThemeType, m_gameController);
        eventSystem.EventRegister((int)EventID.Update_RolePosition, m_gameController);

        // The triggers of its public handlers.
        EventDispatcher dispatcher = EventDispatcher.Instance;
        // Unlike the ID registrations above, these pass method groups, each bound to this
        // controller instance and keyed by a name from EventNameList.
        dispatcher.AddListenerTrigger(EventNameList.On_EnterChapterLvl, m_gameController.OnEnterChapterLVL);
        dispatcher.AddListenerTrigger(EventNameList.On_CreateLevelMap, m_gameController.On_CreateLevelMap);
        dispatcher.AddListenerTrigger(EventNameList.On_LevelEnding, m_gameController.On_LevelEnding);
        dispatcher.AddListenerTrigger(EventNameList.e_ArriveLadderTarget, m_gameController.e_ArriveLadderTarget);
        dispatcher.AddListenerTrigger(EventNameList.On_RefreshSafeAnimation, m_gameController.On_RefreshSafeAnimation);
        dispatcher.AddListenerTrigger(EventNameList.e_UpdateAllCount, m_gameController.e_UpdateAllCount);
        dispatcher.AddListenerTrigger(EventNameList.OnPlayerDeath, m_gameController.OnPlayerDeath);
        dispatcher.AddListenerTrigger(EventNameList.e_PlayerEMISSION, m_gameController.e_PlayerEMISSION);
    }
}
