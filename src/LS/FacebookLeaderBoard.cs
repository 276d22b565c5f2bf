/*
 * Connects the game to Facebook login and to a leaderboard server reached by HTTP POST. Awake
 * starts the Facebook SDK. Once it is ready, or after a login through FBloginBtn and AuthCallBack,
 * the user id and name are copied into the friends, global and score request objects, the friend
 * list is fetched by a Graph call, and a score is submitted. GetFacebookFriend, and every accepted
 * score submission, start both leaderboard fetches. GetValue posts the matching request object as
 * JSON, and Processjson refills globalLeaderboard or friendsLeaderboards, sets the change flag and
 * raises the reload event. SignOut clears the stored id, the request data and both lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZalreLia;
using UnityEngine.Networking;
using System.Text;
using Facebook.Unity;
using Facebook.MiniJSON;
using SimpleJSON;
using System.Linq;
using ToastPlugin;

namespace LS
{
    public class FacebookLeaderBoard : MonoBehaviour
    {
        #region Facebook Variables
        /// <summary>
        /// Set in Awake, so the last instance to wake replaces any earlier one.
        /// </summary>
        public static FacebookLeaderBoard Inst;

        /// <summary>
        /// Told the outcome of a login, or of a sign-out flagged by isButtonPressed. AuthCallBack
        /// and SignOut call it without a null check, so it must be assigned before either path
        /// runs.
        /// </summary>
        internal IFbUpdateResponder fbUpdateResponder;

        //Leaderboard Data
        public List<LeaderboardDataItem> globalLeaderboard;
        /// <summary>
        /// Filled only by Processjson, and emptied before each fetch and on sign-out.
        /// </summary>
        public List<LeaderboardDataItem> friendsLeaderboards;

        //user data
        public string userID
        {
            // The getter reads the stored preference, not _userID. The setter copies the id into
            // all three request bodies so later posts carry it, which means friends, global and
            // score must already exist.
            get { return PlayerPrefs.GetString("FBUserId"); }
            set { _userID = value; friends.apId = value; global.apId = value; score.id = value; PlayerPrefs.SetString("FBUserId", value); }
        }
        public string _userID;

        public string playerName
        {
            get { return PlayerPrefs.GetString("PlayerName"); }
            // Setting the name also sets the name sent with score submissions.
            set { PlayerPrefs.SetString("PlayerName", value); score.name = value; }
        }

        //Lists of Facebook Data
        public List<FriendsData> FriendsData;

        //URL
        public string GlobalURL = "https://leaderboard.example/api/getGlobalLeaderboard";
        public string SubmitScoreURL = "https://leaderboard.example/api/submitScore";
        public string FriendsURL = "https://leaderboard.example/api/getFriendsLeaderboard";

        // Friends ClassObject
        public FriendsClass friends;

        //Global LeaderBoard class object
        public GlobalClass global;

        //insert Data to server
        public SubmitScore score;

        //to get Friendlist
        public List<object> friendlist;

        /// <summary>
        /// Processjson sets the matching flag to true each time it refills a list; nothing in this
        /// class sets either flag back to false.
        /// </summary>
        public bool IsFriendsDataChange=true;
        public bool IsGlobleDataChange=true;
        #endregion

        /// <summary>
        /// Marks a login started by FBloginBtn, so GetFacebookFriend shows the success toast once
        /// and then clears the mark.
        /// </summary>
        private bool isLoginPressed = false;
        public bool isButtonPressed = false;

        private void Awake()
        {
            Debug.Log("FB LeaderBoard Awake call");
            Inst = this;
            // When the SDK is ready, SetInit either restores the saved session or signs out.
            FB.Init(SetInit, OnHideUnity);
        }

        #region FB_Login
        public bool IsFbLogedIn()
        {
            return FB.IsLoggedIn;
        }
        #endregion

        #region FB_UserData
        public void GetFacebookFriend(IGraphResult results)
        {
            // The Graph reply is parsed twice: as a MiniJSON dictionary to check that "data" is
            // present, and with SimpleJSON for indexed access to each friend.
            var dict = Json.Deserialize(results.RawResult) as Dictionary<string, object>;
            if (dict == null || !dict.ContainsKey("data"))
            {
                Debug.Log(results.Error);
                return;
            }
            JSONNode N = JSON.Parse(Utilities.ToJson(dict));
            Debug.Log("------------------------------------------------------------------------------------------" + N["data"].Count);
            Debug.Log("Raw Result: " + results.RawResult);
            Debug.Log("Dictionary Data " + Utilities.ToJson(dict));
            friendlist = (List<object>)dict["data"];
            Debug.Log("Friend List : " + friendlist);
            // Builds the comma-separated id list sent as friendList. Ids "11" and "22" give
            // "11,22,", and the trailing comma is cut to leave "11,22". With no friends the string
            // stays empty and the trim is skipped.
            this.friends.friendList = "";
            for (int i = 0; i < N["data"].Count; i++)
            {
                this.friends.friendList = this.friends.friendList + N["data"][i]["id"] + ",";
            }
            Debug.Log("<color=red>FB list Count : " + this.friends.friendList.Length + "</color>");
            if (this.friends.friendList.Length > 0)
            {
                Debug.Log("Sub string text " + this.friends.friendList);
                this.friends.friendList = this.friends.friendList.Substring(0, this.friends.friendList.Length - 1);
            }
            Debug.Log("friends List : " + this.friends.friendList);
            print("++++>>>>>>" + this.friends.ToString());

            if (isLoginPressed)
            {
                isLoginPressed = false;
                ToastHelper.ShowToast("You have logged in successfully!");
            }

            // Both boards are fetched only after friendList is rebuilt, so the friends request
            // carries the current list.
            GetGlobalLeaderboard();
            GetFriendsLeaderBoard();

        }

        void SetInit()
        {
            if (FB.IsLoggedIn)
            {
                Debug.Log("FB is logged in");
                // This flag is written by AuthCallBack. A live SDK session without it is treated
                // as logged out.
                if (PlayerPrefs.GetInt("FBLoggedIn") == 1)
                {
                    // Reassigned through the setters so that, after a restart, the stored id and
                    // name reach the request objects.
                    userID = PlayerPrefs.GetString("FBUserId");
                    playerName = PlayerPrefs.GetString("PlayerName");

                    FB.API("/me/friends", HttpMethod.GET, (results) =>
                    {
                        GetFacebookFriend(results);
                    });

                    Inst.SubmitScore(LSConfig.LEVEL);
                    LSEventManager.FacebookLogin();
                }
                else
                {
                    SignOut();
                }
            }
            else
            {
                Debug.Log("FB is not logged in");
                SignOut();

            }
        }

        [ContextMenu("FB Login")]
        public void FBloginBtn()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ToastHelper.ShowToast("No Internet Connectivity");
                return;
            }

            // Re-initialising makes SetInit run again. isLoginPressed is set before the login call
            // so the friends callback can show the toast.
            FB.Init(SetInit, OnHideUnity);
            isLoginPressed = true;
            List<string> perms = new List<string>() { "public_profile", "user_friends" };
            FB.LogInWithReadPermissions(perms, AuthCallBack);
        }

        private void OnHideUnity(bool isGameShown)
        {
        }

        void AuthCallBack(IResult result)
        {
            if (result.Error != null)
            {
                Debug.Log(result.Error);

                ToastHelper.ShowToast(result.Error);
            }
            else
            {
                if (FB.IsLoggedIn)
                {
                    LSEventManager.FacebookLogin();
                    PlayerPrefs.SetInt("FBLoggedIn", 1);
                    Debug.Log("FB is logged in");
                    Debug.Log(result.ResultDictionary["user_id"]);
                    // The id is stored directly and then again through the userID setter, which
                    // also fills the request objects.
                    PlayerPrefs.SetString("FBUserId", result.ResultDictionary["user_id"].ToString());
                    userID = result.ResultDictionary["user_id"].ToString();
                    // The name and friends requests run independently. PlayerNameCallback submits
                    // the score once the name is known, and GetFacebookFriend loads both boards.
                    FB.API("/me?fields=first_name", HttpMethod.GET, PlayerNameCallback);
                    FB.API("/me/friends", HttpMethod.GET, (results) =>
                    {
                        GetFacebookFriend(results);
                    });

                    // The responder hears of success before either Graph call has returned.
                    fbUpdateResponder.OnFbUpdateConfirmed(true);
                    Debug.Log("Successfully Logged In.");
                }
                else
                {
                    Debug.Log("FB is not logged in");
                    Debug.Log("Something went wrong. Please Try again later.");
                    fbUpdateResponder.OnFbUpdateConfirmed(false);
                    ToastHelper.ShowToast("Login failed!");
                }
            }
        }

        public void PlayerNameCallback(IGraphResult result)
        {
            var dict = result.ResultDictionary as IDictionary;
            // If there is no dictionary or no first_name key, the error is logged and the name is
            // left unchanged.
            if (dict == null || !dict.Contains("first_name"))
            {
                Debug.Log(result.Error);
                return;
            }

            playerName = dict["first_name"].ToString();

            print("------> Player Name Login CallBack : " + playerName);

            if (IsLogIn())
            {
                print("Submit Score..");
                // Submits the PlayerProgress level here, whereas SetInit and SubmitCoins submit
                // LSConfig.LEVEL.
                SubmitScore(PlayerProgress.Inst.Info.Level);
            }
        }
        #endregion

        #region GetLeaderBoardData
        [ContextMenu("Get Globle LeaderBoard")]
        public void GetGlobalLeaderboard()
        {
            // The list is emptied at once, so it stays empty until the reply arrives, and stays
            // empty after a failed request.
            globalLeaderboard.Clear();
            StartCoroutine(GetValue(GlobalURL, FacebookAPIType.Global));
        }
        #endregion

        public void SubmitCoins()
        {
            SubmitScore(LSConfig.LEVEL);
        }

        #region Save Request Score API
        // Submit Score to server
        public void SubmitScore(double score)
        {
            if (!IsFbLogedIn())
            {
                print("FB Is Not LogedIn...!");
                return;
            }

            print("Fb Data Send to server:" + score);
            StartCoroutine(GetValue(SubmitScoreURL, FacebookAPIType.SubmitScore, score));
        }
        #endregion

        #region LeaderBoard-FriendsScore
        [ContextMenu("Friends Score")]
        public void GetFriendsLeaderBoard()
        {
            friendsLeaderboards.Clear();
            StartCoroutine(GetValue(FriendsURL, FacebookAPIType.Friends));

        }
        #endregion

        #region Get All LeaderBoard Api
        /// <summary>
        /// One coroutine serves all three requests. It picks the request object for apiType,
        /// serialises its public fields with JsonUtility and posts them as a raw UTF-8 JSON body.
        /// scoreToSubmit is used only for SubmitScore.
        /// </summary>
        IEnumerator GetValue(string URL, FacebookAPIType apiType, double scoreToSubmit = 0)
        {
            string data = "";

            switch (apiType)
            {

                case FacebookAPIType.Friends:
                    friends.PrintClass();
                    data = JsonUtility.ToJson(friends);
                    Debug.Log("data to be sent : " + data);
                    break;

                case FacebookAPIType.Global:
                    global.PrintClass();
                    data = JsonUtility.ToJson(global);
                    Debug.Log("data to be sent : " + data);

                    break;

                case FacebookAPIType.SubmitScore:
                    score.PrintClass();
                    // The point is sent as the text of the double. PrintClass runs before this
                    // assignment, so it logs the previous point.
                    score.point = scoreToSubmit.ToString();
                    Debug.Log(score.name);
                    data = JsonUtility.ToJson(score);
                    Debug.Log("data to be sent : " + data);
                    break;

            }
            var www = new UnityWebRequest(URL, "POST");

            www.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes(data));
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/json");

            yield return www.SendWebRequest();

            // Failures are only logged, with no retry; a board list stays as it was cleared.
            if (www.isNetworkError || www.isHttpError)
            {

                Debug.Log(www.error);
                Debug.Log("Error Code: " + www.responseCode);
            }
            else
            {
                Debug.Log("Form upload complete!" + www.downloadHandler.text);
                if (apiType == FacebookAPIType.Global || apiType == FacebookAPIType.Friends)
                {
                    Processjson(www.downloadHandler.text, apiType);
                }
                else
                {
                    // After an accepted submission both boards are reloaded so they include the
                    // new score.
                    GetGlobalLeaderboard();
                    GetFriendsLeaderBoard();
                }
            }
            // Disposed on both the error and success paths once the reply is handled.
            www.Dispose();
        }
        #endregion

        #region Processjson Data
        void Processjson(string jsonString, FacebookAPIType aPIType)
        {

            // Clearing again here stops a list from doubling when two replies of the same type
            // arrive.
            if (aPIType == FacebookAPIType.Global)
            {
                globalLeaderboard.Clear();
            }
            else if (aPIType == FacebookAPIType.Friends)
            {
                friendsLeaderboards.Clear();
            }
            Debug.Log(jsonString);
            JSONNode N = JSON.Parse(jsonString);
            Debug.Log(N.Count);
            // Each entry of the "result" array becomes one LeaderboardDataItem, with point read as
            // a long. Any type other than Global is added to the friends list.
            for (int i = 0; i < N["result"].Count; i++)
            {
                if (aPIType == FacebookAPIType.Global)
                {
                    globalLeaderboard.Add(new LeaderboardDataItem((N["result"][i]["id"]), (N["result"][i]["packageName"]), N["result"][i]["point"].AsLong, (N["result"][i]["name"]), (N["result"][i]["picture"]), (N["result"][i]["lan"])));
                }
                else
                {
                    friendsLeaderboards.Add(new LeaderboardDataItem((N["result"][i]["id"]), (N["result"][i]["packageName"]), N["result"][i]["point"].AsLong, (N["result"][i]["name"]), (N["result"][i]["picture"]), (N["result"][i]["lan"])));
                }

            }
            print("Friends Count : " + friendsLeaderboards.Count);

            if (aPIType == FacebookAPIType.Global)
            {
                IsGlobleDataChange = true;
            }
            else if (aPIType == FacebookAPIType.Friends)
            {
                IsFriendsDataChange = true;
            }


            // The event carries aPIType, so listeners learn which board changed.
            LSEventManager.ReloadFB_LeaderBoard(aPIType);
            print("<color=green>Reload FB LeaderBoard..</color>");
        }
        #endregion

        //To Check User is Login
        public bool IsLogIn()
        {            
            return FB.IsLoggedIn;
        }

        public void SignOut()
        {
            LSEventManager.FacebookLogout();
            PlayerPrefs.DeleteKey("FBUserId");
            PlayerPrefs.SetInt("FBLoggedIn", 0);
            FB.LogOut();

            // Request fields and both lists are emptied so no later post or screen uses the old
            // user. The PlayerName preference and the apId fields are left as they are.
            score.name = "";
            score.id = "";
            score.point = "";
            friendsLeaderboards.Clear();
            globalLeaderboard.Clear();
            friends.friendList = "";
            // The toast and the responder confirmation happen only for a sign-out flagged from
            // outside through isButtonPressed, and the flag is reset afterwards.
            if (isButtonPressed)
            {
                ToastHelper.ShowToast("You have been logged out successfully!");
                fbUpdateResponder.OnFbUpdateConfirmed(true);

                isButtonPressed = false;
            }

        }

    }
}
