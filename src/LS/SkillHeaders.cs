/*
 * Plain serializable data for the leaderboard: one row parsed from a server reply, a friend's name
 * and id, and the three request bodies FacebookLeaderBoard turns into JSON with JsonUtility.
 * Public field names become JSON keys, so renaming a field changes what the server receives.
 */
using UnityEngine;

namespace LS
{
    [System.Serializable]
    public class LeaderboardDataItem
    {
        public string id;
        public string packageName;
        public long point;
        public string name;
        public string picture;
        public string lan;

        /// <summary>
        /// Arguments follow the field order Processjson reads from each "result" entry.
        /// </summary>
        public LeaderboardDataItem(string _id, string _packageName, long _point, string _name, string _picture, string _lan)
        {
            this.id = _id;
            this.packageName = _packageName;
            this.point = _point;
            this.name = _name;
            this.picture = _picture;
            this.lan = _lan;
        }
    }

    [System.Serializable]
    public class FriendsData
    {
        public string friendsName;
        public string friendsUserID;
        public FriendsData(string _friendName, string _friendsUserID)
        {
            this.friendsName = _friendName;
            this.friendsUserID = _friendsUserID;
        }
    }

    [System.Serializable]
    public class GlobalClass
    {
        /// <summary>
        /// Filled by the userID setter in FacebookLeaderBoard.
        /// </summary>
        public string apId;
        public string packageName = "com.example.tapgame";
        public void PrintClass()
        {
            Debug.Log("app ID : " + apId + " Package name : " + packageName);
        }
    }

    [System.Serializable]
    public class FriendsClass
    {
        public string apId;
        public string packageName = "com.example.tapgame";
        /// <summary>
        /// Comma-separated friend ids without a trailing comma, or empty.
        /// </summary>
        public string friendList;
        public void PrintClass()
        {
            Debug.Log("app ID : " + apId + " Package name : " + packageName + " friendlist " + friendList);
        }
    }

    [System.Serializable]
    public class SubmitScore
    {
        public string packageName = "com.example.tapgame";
        public string lan = "en";
        public string name;
        /// <summary>
        /// Kept as text; GetValue writes the double's string form here just before posting.
        /// </summary>
        public string point;
        public string id;
        public void PrintClass()
        {
            Debug.Log("Package name : " + packageName + " lan : " + lan + " name : " + name + " point : " + point + " id : " + id);
        }
    }
}
