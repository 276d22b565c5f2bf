/*
 * A scene component that stores itself as the static instance on Awake and asks Firebase to check
 * and fix its dependencies. Push setup runs through the push handler's shared instance only when
 * the reported status is Available; any other status is logged as an error.
 */
using Firebase;
using UnityEngine;
using UnityEngine.Serialization;

namespace LS
{
    public class FirebaseInitializer : MonoBehaviour
    {

        public static FirebaseInitializer Inst;
        private void Awake()
        {
            Inst = this;
            Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
            {
                dependencyStatus = task.Result;
                if (dependencyStatus == Firebase.DependencyStatus.Available)
                {
                    InitializeFirebase();
                }
                else
                {
                    Debug.LogError(
                        "Could not resolve all Firebase dependencies: " + dependencyStatus);
                    // Firebase Unity SDK is not safe to use here.
                }
            });
        }

        private void InitializeFirebase()
        { 
            FirebasePushHandler.Inst.InitializePush();
        }

        /// <summary>
        /// Holds UnavailableOther until the dependency check finishes and overwrites it, so
        /// anything reading it earlier sees Firebase as unavailable.
        /// </summary>
        public DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
        
    }
}
