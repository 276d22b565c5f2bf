// Stand-in for the Firebase SDK (app, analytics, messaging), headless; not the real SDK. Dependencies are
// available; analytics events and messaging subscriptions are printed.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public sealed class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("[analytics] " + name);
        }
    }
}

namespace Firebase.Messaging
{
    public sealed class FirebaseMessage
    {
        public string From { get; internal set; }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; private set; }
        public TokenReceivedEventArgs(string token) { Token = token; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; private set; }
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
    }

    /// <summary>No push service runs headless: handlers are kept, and no token or message ever arrives.</summary>
    public static class FirebaseMessaging
    {
        static EventHandler<TokenReceivedEventArgs> tokenReceived;
        static EventHandler<MessageReceivedEventArgs> messageReceived;

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add { tokenReceived += value; Debug.Log("[messaging] listening for the registration token"); }
            remove { tokenReceived -= value; }
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add { messageReceived += value; Debug.Log("[messaging] listening for messages"); }
            remove { messageReceived -= value; }
        }
    }
}
