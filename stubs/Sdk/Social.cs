// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and the Google Play Games
// plugin names that src/GooglePlayGames and src/Com do not declare, headless; not the real engine or plugin.
// Sign-in succeeds for the local player (GAME_PLAYER_ID / GAME_PLAYER_NAME); scores and the leaderboard UI
// are printed. Callbacks come on the next frame.
using System;
using Headless;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's IUserProfile also carries isFriend, state and image, and its ILocalUser also has
    /// friends, underage, LoadFriends and a second Authenticate overload; this stub keeps only the
    /// names, the id and the Action&lt;bool&gt; sign-in.
    /// </summary>
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        internal sealed class LocalUser : ILocalUser
        {
            public string userName { get; private set; } = "";
            public string id { get; private set; } = "";
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                SdkFrames.NextFrame(() =>
                {
                    id = LocalPlayer.Id;
                    userName = LocalPlayer.Name;
                    authenticated = true;
                    Debug.Log("[social] signed in as " + userName + " (" + id + ")");
                    if (callback != null) callback(true);
                });
            }

            internal void SignOut()
            {
                if (authenticated) Debug.Log("[social] signed out");
                authenticated = false;
                id = "";
                userName = "";
            }
        }

        internal static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            Debug.Log(ok ? "[social] score " + score + " reported to " + board : "[social] score " + score + " not reported to " + board + ": not signed in");
            SdkFrames.NextFrame(() => { if (callback != null) callback(ok); });
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("[social] leaderboard shown");
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null) instance = new PlayGamesPlatform();
                return instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Debug.Log("[social] Play Games activated");
            return Instance;
        }

        public ILocalUser localUser { get { return Social.localUser; } }

        public void SignOut()
        {
            Social.user.SignOut();
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("[social] leaderboard shown: " + leaderboardId);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Empty in this stub; the plugin's ResponseStatus has members, such as Success.
    /// </summary>
    public enum ResponseStatus
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient
    {
    }

    public class PendingResult<R>
    {
    }

    public class Status
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
