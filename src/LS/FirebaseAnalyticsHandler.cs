/*
 * Keeps a static handle, set in Awake, through which other code logs a named Firebase Analytics
 * event with no parameters and echoes its id to the console.
 */
using UnityEngine;
using Firebase.Analytics;

namespace LS
{
    public class FirebaseAnalyticsHandler : MonoBehaviour
    {
        #region Singleton class: FirebaseAnalyticsHandler
        public static FirebaseAnalyticsHandler Inst;

        void Awake()
        {
            Inst = this;
        }
        #endregion

        public void AddAnalyticsEvent(string event_id)
        {
            print("FireBase event : " + event_id);
            FirebaseAnalytics.LogEvent(event_id);
        }

    }
}
