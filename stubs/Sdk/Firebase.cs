// Stand-in for the Firebase SDK (app, analytics, messaging), headless; not the real SDK. Dependencies are
// available; analytics events and messaging subscriptions are printed. Messaging hands a listener the
// registration token (made from the device id) on the next frame; the host's `push SENDER` sends a message.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Headless;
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

    /// <summary>The push service of this device: a token for each new listener, messages from PushService.Send.</summary>
    public static class FirebaseMessaging
    {
        static EventHandler<TokenReceivedEventArgs> tokenReceived;
        static EventHandler<MessageReceivedEventArgs> messageReceived;

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add
            {
                tokenReceived += value;
                Debug.Log("[messaging] listening for the registration token");
                byte[] h = SHA256.HashData(Encoding.UTF8.GetBytes(ZalreLia.Utilities.DeviceInfoManager.GetDeviceUniqueIdentifier() + "/" + Application.identifier));
                string token = string.Concat(h.Select(b => b.ToString("x2")));
                SdkFrames.NextFrame(() => value(null, new TokenReceivedEventArgs(token)));
            }
            remove { tokenReceived -= value; }
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add { messageReceived += value; Debug.Log("[messaging] listening for messages"); }
            remove { messageReceived -= value; }
        }

        internal static void Deliver(string from)
        {
            Debug.Log("[messaging] message from " + from);
            if (messageReceived != null) messageReceived(null, new MessageReceivedEventArgs(new FirebaseMessage { From = from }));
        }
    }
}

namespace Headless
{
    /// <summary>The push service's side, for the host's `push SENDER` command.</summary>
    public static class PushService
    {
        /// <summary>A message from the sender reaches the running game (MessageReceived) on the next frame.</summary>
        public static void Send(string from)
        {
            SdkFrames.NextFrame(() => Firebase.Messaging.FirebaseMessaging.Deliver(from));
        }
    }
}
