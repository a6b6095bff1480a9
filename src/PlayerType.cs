/// <summary>
/// States of the player in a run (ZPlayerController.SwitchType, EventID.UPDATE_PLAYERTYPE).
/// </summary>
public enum PlayerType
{
    MAIN,
    EMISSION,
    EMISSIONSmall,
    JumpEmission,
    RocketReady,
    RocketStay,
    RocketExit,
    DEATH,
    Death_By_PoisonGas
}
