// Stand-in for the Facebook SDK for Unity (Facebook.Unity, Facebook.MiniJSON), headless; not the real SDK.
// Init succeeds and restores the session kept in the data folder; login succeeds for the local player
// (GAME_PLAYER_ID / GAME_PLAYER_NAME, defaults "1001" and "Player") and keeps the session there until LogOut;
// the Graph API answers "/me" from that player and "/me/friends" with the ids in GAME_PLAYER_FRIENDS
// (separated by commas; none by default), and fails while offline. Callbacks come on the next frame, as the real
// SDK answers later.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Headless;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }

        internal AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = permissions;
        }
    }

    internal class FbResult : ILoginResult, IGraphResult
    {
        public string Error { get; internal set; }
        public IDictionary<string, object> ResultDictionary { get; internal set; }
        public string RawResult { get; internal set; }
        /// <summary>
        /// Never true in this stub; in the real SDK a login result is cancelled when the player
        /// closes the login dialog without logging in.
        /// </summary>
        public bool Cancelled { get { return false; } }
        public AccessToken AccessToken { get; internal set; }

        internal static FbResult Ok(Dictionary<string, object> dict)
        {
            string raw = Facebook.MiniJSON.Json.Serialize(dict);
            return new FbResult { ResultDictionary = dict, RawResult = raw };
        }

        internal static FbResult Fail(string error)
        {
            return new FbResult { Error = error, RawResult = "", ResultDictionary = new Dictionary<string, object>() };
        }
    }

    public sealed class FB
    {
        static string playerName;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            SdkFrames.NextFrame(() =>
            {
                IsInitialized = true;
                // The SDK restores the session it keeps on the device.
                JObject kept = File.Exists(SessionFile) ? JObject.Parse(File.ReadAllText(SessionFile)) : null;
                AccessToken.CurrentAccessToken = kept == null ? null : new AccessToken((string)kept["id"], kept["permissions"].ToObject<List<string>>());
                playerName = kept == null ? null : (string)kept["name"];
                if (onInitComplete != null) onInitComplete();
            });
        }

        /// <summary>
        /// No login dialog is shown here: once Init has run, login always succeeds and every
        /// requested permission is granted, whereas the real SDK lets the player decline
        /// permissions or cancel.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            List<string> perms = permissions == null ? new List<string>() : permissions.ToList();
            SdkFrames.NextFrame(() =>
            {
                FbResult r;
                if (!IsInitialized)
                {
                    r = FbResult.Fail("FB.Init() has not been called");
                }
                else
                {
                    string id = LocalPlayer.Id;
                    playerName = LocalPlayer.Name;
                    AccessToken.CurrentAccessToken = new AccessToken(id, perms);
                    File.WriteAllText(SessionFile, new JObject { ["id"] = id, ["name"] = playerName, ["permissions"] = new JArray(perms) }.ToString());
                    r = FbResult.Ok(new Dictionary<string, object>
                    {
                        { "user_id", id },
                        { "granted_permissions", string.Join(",", perms) }
                    });
                    r.AccessToken = AccessToken.CurrentAccessToken;
                    Debug.Log("[facebook] logged in as " + playerName + " (" + id + ")");
                }
                if (callback != null) callback(r);
            });
        }

        public static void LogOut()
        {
            if (AccessToken.CurrentAccessToken != null) Debug.Log("[facebook] logged out");
            AccessToken.CurrentAccessToken = null;
            playerName = null;
            File.Delete(SessionFile);
        }

        /// <summary>The session, kept in the data folder as the SDK keeps it on the device.</summary>
        static string SessionFile { get { return Path.Combine(Application.persistentDataPath, "facebook-session.json"); } }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            SdkFrames.NextFrame(() =>
            {
                FbResult r = Answer(query ?? "", method);
                if (callback != null) callback(r);
            });
        }

        static FbResult Answer(string query, HttpMethod method)
        {
            if (!IsLoggedIn) return FbResult.Fail("An active access token must be used to query information about the current user.");
            if (Application.internetReachability == NetworkReachability.NotReachable) return FbResult.Fail("The Internet connection appears to be offline.");
            // Only GET requests reach the paths below; the real SDK sends POST and DELETE requests
            // to the Graph API instead of failing them.
            if (method != HttpMethod.GET) return FbResult.Fail("Unsupported request: " + method + " " + query);

            string path = query, fields = null;
            int q = query.IndexOf('?');
            if (q >= 0)
            {
                path = query.Substring(0, q);
                foreach (string part in query.Substring(q + 1).Split('&'))
                {
                    if (part.StartsWith("fields=")) fields = Uri.UnescapeDataString(part.Substring(7));
                }
            }
            path = path.TrimEnd('/');
            if (!path.StartsWith("/")) path = "/" + path;

            if (path == "/me")
            {
                string id = AccessToken.CurrentAccessToken.UserId;
                string name = playerName ?? "";
                int sp = name.IndexOf(' ');
                Dictionary<string, object> dict = new Dictionary<string, object>();
                // Only name, first_name and last_name are answered, plus id, which is always
                // added; any other requested field is dropped here, unlike the Graph API, which
                // also answers fields such as email and picture.
                foreach (string f in (fields ?? "id,name").Split(',').Select(s => s.Trim()))
                {
                    if (f == "name") dict["name"] = name;
                    else if (f == "first_name") dict["first_name"] = sp < 0 ? name : name.Substring(0, sp);
                    else if (f == "last_name") dict["last_name"] = sp < 0 ? "" : name.Substring(sp + 1);
                }
                dict["id"] = id;
                return FbResult.Ok(dict);
            }
            if (path == "/me/friends")
            {
                List<object> friends = LocalPlayer.FriendIds.Select(f => (object)new Dictionary<string, object> { { "id", f } }).ToList();
                return FbResult.Ok(new Dictionary<string, object> { { "data", friends } });
            }
            return FbResult.Fail("Unknown path components: " + path);
        }
    }

    public static class Utilities
    {
        public static string ToJson(IDictionary<string, object> dictionary)
        {
            return Facebook.MiniJSON.Json.Serialize(dictionary);
        }
    }
}

namespace Facebook.MiniJSON
{
    /// <summary>JSON text to and from Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool and null.</summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                {
                    return Plain(JToken.ReadFrom(reader));
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        static object Plain(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> d = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)t).Properties()) d[p.Name] = Plain(p.Value);
                    return d;
                case JTokenType.Array:
                    return ((JArray)t).Select(Plain).ToList();
                case JTokenType.Integer:
                    return Convert.ToInt64(((JValue)t).Value);
                case JTokenType.Float:
                    return Convert.ToDouble(((JValue)t).Value);
                case JTokenType.Boolean:
                    return (bool)t;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return (string)t;
            }
        }
    }
}
