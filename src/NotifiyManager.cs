using System;
using System.Collections.Generic;

/// <summary>
/// Local notifications of the phone: a reminder when a box finishes opening. No phone here: a
/// scheduled notification is kept (its text and when it is due) until it is cancelled.
/// </summary>
public class NotifiyManager
{
    /// <summary>
    /// Id of the box-opened reminder.
    /// </summary>
    public static int boxNotifiyID = 1;

    /// <summary>
    /// The scheduled notifications by id: when each is due and its text.
    /// </summary>
    public static Dictionary<int, KeyValuePair<DateTime, string>> scheduled = new Dictionary<int, KeyValuePair<DateTime, string>>();

    /// <summary>
    /// Schedules notification id to show text after delaySeconds.
    /// </summary>
    public static void SendNotification(int id, int delaySeconds, string text)
    {
        scheduled[id] = new KeyValuePair<DateTime, string>(DateTime.Now.AddSeconds(delaySeconds), text);
    }

    public static void CancelNotification(int id)
    {
        scheduled.Remove(id);
    }
}
