using Firebase.Messaging;
using UnityEngine;

/// <summary>
/// Push-message setup, started by LS.FirebaseInitializer once the Firebase dependencies are
/// available. Inst is set in Awake because that continuation reads it.
/// </summary>
public class FirebasePushHandler : MonoBehaviour
{
    #region Singleton class: FirebasePushHandler
    public static FirebasePushHandler Inst;

    void Awake()
    {
        Inst = this;
    }
    #endregion

    public void InitializePush()
    {
        FirebaseMessaging.TokenReceived += OnTokenReceived;
        FirebaseMessaging.MessageReceived += OnMessageReceived;
        print("Firebase push initialized.");
    }

    void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        print("Firebase push token : " + token.Token);
    }

    void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        print("Firebase push message from : " + e.Message.From);
    }
}
