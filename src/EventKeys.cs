/// <summary>
/// ZEventManager id of the camera size (EventID.UPDATE_CAMERASIZE).
/// </summary>
public enum EventKeys
{
    OnChangeCameraSize = 13,
}
