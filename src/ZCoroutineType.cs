/// <summary>
/// Keys of the coroutines run by ZCoroutineController: one running coroutine per key.
/// </summary>
public enum ZCoroutineType
{
    GAMESTARTVIEWMODULE,
    Box,
    Box_Flying,
    LevelBox,
    LevelBoxUpdate,
    LevelPath,
    Change_Theme,
    Chapter_Change,
    EFFECTWAIT,
    RESPAWN,
    RESPAWN_TIME,
    AUDIO,
    View_VideoBack,
    RESET_BUTTON,
    ROLELOCKVIEWMODULE,
    Turntable_ChangeLight
}
