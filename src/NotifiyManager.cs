using System;

/// <summary>
/// Local notifications of the phone: a reminder when a box finishes opening.
/// </summary>
public class NotifiyManager
{
    /// <summary>
    /// Id of the box-opened reminder.
    /// </summary>
    public static int boxNotifiyID = 1;

    /// <summary>
    /// Schedules notification id to show text after delaySeconds.
    /// </summary>
    public static void SendNotification(int id, int delaySeconds, string text)
    {
        throw new NotImplementedException("issue 8");
    }

    public static void CancelNotification(int id)
    {
        throw new NotImplementedException("issue 8");
    }
}
