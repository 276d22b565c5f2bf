/*
 * Handles the Android side of location. The status queries return fixed values. The permission
 * request starts native location updates through a Java call once fine location is granted, then
 * reports the result to the caller.
 */
using ZalreLia.Utilities;
using System;

namespace ZalreLia.Location
{
    public class AndroidLocation
    {
        /// <summary>
        /// Kept apart from RGLocationManager.lastKnownLocation; nothing in this class updates it.
        /// </summary>
        internal static RGLocation lastKnownLocation = new RGLocation();

        #region Initilization
        internal static void Initialize()
        {
        }
        #endregion

        #region Location Service
        /// <summary>
        /// Returns null, so RGLocationManager.GetUserLocation keeps its stored location on Android.
        /// </summary>
        internal static string GetUserLastKnownLocation()
        {
            return null;
        }

        internal static bool IsLocationServiceEnabled()
        { 
            return false;
        }

        internal static void AskForLocationService()
        {
        }

        internal static bool IsLocationPermissionGranted()
        { 
            return false;
        }
        #endregion Location Service

        #region LocationPermission
        internal static void RequestLocationPermissionForAndroid(string educationalMsg, string appSettingDialogMsg, Action<bool> callback)
        {
            string permission = AndroidPermissionUtil.PERMISSION_FINE_LOCATION;
            //We have to check if location permission is present in manifest
            if (string.IsNullOrEmpty(permission))
            {
                // This only logs; the request below still goes ahead with the empty permission.
                ZalreLiaLogs.LogError("RequestAndroidPermission()->>No Location permission is added in Manifest, Please Add permissions in Manifest");
            }

            // Only the first result entry named as fine location decides the outcome; other
            // entries are just logged. With no such entry the result stays false.
            AndroidPermissionUtil.RequestSelectiveAndroidPermission(educationalMsg, appSettingDialogMsg, permission, (permissionData) =>
            {
                bool isPermissionGranted = false;
                foreach (PermissionData data in permissionData)
                {
                    ZalreLiaLogs.Log("RGLocationManager.RequestLocationPermission_Callback()->>Permission: " + data.name);
                    if (data.name == AndroidPermissionUtil.PERMISSION_FINE_LOCATION)
                    {
                        isPermissionGranted = AndroidPermissionUtil.IsPermissionGranted(data.name);
                        break;
                    }
                }
                ZalreLiaLogs.Log("RGLocationManager.AskForLocationPermission()->>Is location permission granted" + isPermissionGranted);
                if (isPermissionGranted)
                {
                    // Updates start only when permission is granted, but the caller's callback
                    // runs either way; a null callback is skipped.
                    AndroidNativeManager.CallStatic("com.seldetro.plugins.location.RGFuseLocationService", "startLocationUpdates", AndroidNativeManager.GetContextForAndroid());
                }

                if (callback != null)
                {
                    callback(isPermissionGranted);
                }
            });
        }
        #endregion LocationPermission
    }
}
