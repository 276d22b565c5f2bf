/*
 * Sends one idle-income notification through LocalNotification when the app is paused or quit, and
 * calls ClearNotifications at start and on resume. It listens to PlayerProgress's pause and quit
 * events only while enabled. Nothing is sent when the player's notification setting is off or the
 * estimated gold is not positive.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class LocalNotificationHandler : MonoBehaviour
{
    string title;
    string msg;
    double gold;

    private void OnEnable()
    {
        Debug.Log("Localnotification Enable call");
        PlayerProgress.OnApplicationPauseEvent += OnAppPaused;
        PlayerProgress.OnApplicationQuitEvent += OnAppQuit;
    }

    private void OnDisable()
    {
        PlayerProgress.OnApplicationPauseEvent -= OnAppPaused;
        PlayerProgress.OnApplicationQuitEvent -= OnAppQuit;
    }

    private void Awake()
    {

    }

    void Start()
    {
        Debug.Log("Localnotification Start call");

        title = "Little Singham Tap";
        LocalNotification.ClearNotifications();
    }

    void OnAppPaused(bool _ispause)
    {
        // True means the app is going to the background; false means it has resumed.
        if (_ispause)
        {
            if (!PlayerProgress.Inst.Info.NotificationOnOff)
                return;

            // PushNotificationTime feeds both this estimate (times 60) and the delay in Register
            // (times 60000); for example, 30 gives 1800 here and 1800000 there.
            gold = IdleIncome.inst.GetTotalGoldForLocalNotification((PlayerProgress.Inst.remoteData.PushNotificationTime * 60));
            if (gold > 0)
            {
                // Gold is rounded to a whole number before GameManager formats it.
                msg = "Your Idle income is " + GameManager.Inst.Formate(Math.Round(gold)) + ". Come and Collect!";
                print(msg);
                Register();
            }
        }
        else
        {
            print("---------------------> Notification Clear.");
            LocalNotification.ClearNotifications();
        }
    }
    void OnAppQuit()
    {
        print("Exit");
        if (!PlayerProgress.Inst.Info.NotificationOnOff)
            return;

        gold = IdleIncome.inst.GetTotalGoldForLocalNotification((PlayerProgress.Inst.remoteData.PushNotificationTime * 60));
        if (gold > 0)
        {
            msg = "Your Idle income is " + GameManager.Inst.Formate(Math.Round(gold)) + ". Come and Collect!";
            print(msg);
            Register();
        }
    }
    public void Register()
    {
        // Every call passes the same notification ID, 1, together with the message last built in
        // msg.
        LocalNotification.SendNotification(1, PlayerProgress.Inst.remoteData.PushNotificationTime * 60 * 1000, "Idle Income", msg, new Color32(0, 0x8b, 0x8b, 255), true, true, true, "notifiacation_icon", null, "default", new LocalNotification.Action[0]);
    }


}
