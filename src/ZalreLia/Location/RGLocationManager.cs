/*
 * Offers static location calls that create one persistent RGLocationManager GameObject on demand
 * and pick the Android/Amazon or iOS implementation by platform. GetUserLocation parses native
 * JSON into an RGLocation and caches it, and the cache is refreshed whenever the app resumes.
 * Permission and service requests go to RGLocationPermission, and the component's public string
 * methods pass native callbacks on to it. In the editor no native code is touched: status checks
 * report true and the cached location is returned.
 */
using ZalreLia.Location;
using ZalreLia.Utilities;
using System;
using UnityEngine;

namespace ZalreLia.Location
{
    public class RGLocationManager : MonoBehaviour
    {
        #region Class_Veriables
        private static RGLocationManager instance;
        /// <summary>
        /// Starts as a default RGLocation at 0,0 with unset address fields. Only a parsed non-zero
        /// fix replaces it.
        /// </summary>
        internal static RGLocation lastKnownLocation = new RGLocation();
        #endregion Class_Veriables

        #region static Class Methods
        /// <summary>
        /// Creates the object only when no instance is stored, so repeated Initialize calls make no
        /// duplicates.
        /// </summary>
        static void CreateGameObject()
        {
            if (instance == null)
            {
                GameObject rgLocationManager = new GameObject("RGLocationManager");
                instance = rgLocationManager.AddComponent<RGLocationManager>();
            }
        }

        void Awake()
        {
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// On resume, RGLocationPermission first gets the chance to finish a pending Android
        /// service request; then the cached location is refreshed.
        /// </summary>
        void OnApplicationPause(bool isPaused)
        {
            RGLocationPermission.OnApplicationPause(isPaused);
            if (!isPaused)
                GetUserLocation();
        }
        #endregion static Class Methods

        #region Setup
        /// <summary>
        /// Runs on every GetUserLocation and AskForLocationPermissionAndService call. The object is
        /// created once, but the platform Initialize runs each time.
        /// </summary>
        public static void Initialize()
        {
            CreateGameObject();
            if (!Application.isEditor)
            {
                switch (DeviceInfoManager.GetPlatform())
                {
                    case Plateform.ANDROID:
                    case Plateform.AMAZON:
                        AndroidLocation.Initialize();
                        break;
                    case Plateform.IOS:
                        IOSLocation.InitializeRGLocationService();
                        break;
                }
            }
        }
        #endregion Setup

        #region Location Service
        /// <summary>
        /// Returns the cached object itself, not a copy; a new object appears only after a later
        /// call stores a new fix.
        /// </summary>
        public static RGLocation GetUserLocation()
        {
            Initialize();
            if (!Application.isEditor)
            {
                string locationString = "";
                switch (DeviceInfoManager.GetPlatform())
                {
                    case Plateform.AMAZON:
                    case Plateform.ANDROID:
                        locationString = AndroidLocation.GetUserLastKnownLocation();
                        break;
                    case Plateform.IOS:
                        locationString = IOSLocation.GetLastKnownUserLocation();
                        break;
                }

                // A null or empty native string leaves the cache as it was.
                if (!string.IsNullOrEmpty(locationString))
                {
                    ZalreLiaLogs.Log("RGLocationManager.GetUserLocation()->>Location Received from Native: " + locationString);
                    RGLocation location = JsonHelper.DeserializeObject<RGLocation>(locationString);
                    // A fix of exactly 0,0 is taken as no fix.
                    if (location.latitude != 0 || location.longitude != 0)
                    {
                        lastKnownLocation = location;
                    }
                }
            }
            return lastKnownLocation;
        }

        /// <summary>
        /// The editor, and any platform not listed, fall through to true.
        /// </summary>
        public static bool IsLocationPermissionGranted()
        {
            if (!Application.isEditor)
            {
                switch (DeviceInfoManager.GetPlatform())
                {
                    case Plateform.ANDROID:
                    case Plateform.AMAZON:
                        return AndroidLocation.IsLocationPermissionGranted();
                    case Plateform.IOS:
                        return IOSLocation.IsLocationPermissionGranted();
                }
            }
            return true;
        }

        public static bool IsLocationServiceEnabled()
        {
            if (!Application.isEditor)
            {
                switch (DeviceInfoManager.GetPlatform())
                {
                    case Plateform.ANDROID:
                    case Plateform.AMAZON:
                        return AndroidLocation.IsLocationServiceEnabled();
                    case Plateform.IOS:
                        return IOSLocation.IsLocationServiceEnabled();
                }
            }
            return true;
        }
        #endregion Location Service

        #region LocationPermission
        /// <summary>
        /// Makes sure the manager object exists before the request, so its callback methods have a
        /// host.
        /// </summary>
        public static void AskForLocationPermissionAndService(LocationPopupParams popupMessagesParams, Action<bool, bool> callback)
        {
            Initialize();
            RGLocationPermission.AskForLocationPermissionAndService(popupMessagesParams, callback);
        }

        public void OnIOSLocationPermissionNativeCallback(string msg)
        {
            RGLocationPermission.OnIOSLocationPermissionNativeCallback(msg);
        }

        public void OnLocationServiceNativeCallback(string msg)
        {
            RGLocationPermission.OnLocationServiceNativeCallback(msg);
        }
        #endregion LocationPermission
    }
}
