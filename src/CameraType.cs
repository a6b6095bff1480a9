/// <summary>
/// What the camera follows or does.
/// </summary>
public enum CameraType
{
    NULL,
    LOOKCANNON,
    LOOKPLAYER,
    SHAKE,
    SHAKEFree,
    SHAkEparent,
    SHAkELaser,
    ChestFollow,
    Ending,
    LookRocketReady,
    LookRocketStay,
    LookRocketExit
}
