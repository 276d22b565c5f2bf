// Stand-in for the Android local notification plugin (headless); not the real plugin. What is scheduled or
// cleared is printed.
using UnityEngine;

public static class LocalNotification
{
    /// <summary>A button on the notification; the game passes none.</summary>
    public class Action
    {
    }

    public static void SendNotification(int id, long delayMs, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default", params Action[] actions)
    {
        Debug.Log("[notification] scheduled id=" + id + " in " + (delayMs / 1000) + "s: " + title + " - " + message);
    }

    public static void ClearNotifications()
    {
        Debug.Log("[notification] cleared");
    }
}
