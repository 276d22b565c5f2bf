/*
 * Runs one permission-and-service request at a time and reports the final state to the game
 * through a stored callback. On Android the permission is requested first. If it is granted while
 * the service is off, the service prompt follows, and the callback fires on resume or on the
 * native service callback. On iOS the service is asked for first, and the native service callback
 * either moves on to the permission prompt or reports. CallGameCallback reads the live status and
 * then clears the pending state.
 */
using ZalreLia.Utilities;
using System;
using UnityEngine;

namespace ZalreLia.Location
{
    public class RGLocationPermission
    {
        /// <summary>
        /// Holds one pending callback; a new request replaces an earlier one without calling it.
        /// </summary>
        static Action<bool, bool> callbackToGame;
        private static LocationPopupParams popupParams;
        /// <summary>
        /// Set only while Android waits on the service prompt, so a resume reports only in that
        /// case.
        /// </summary>
        static bool isLocationServiceAsked;

        internal static void OnApplicationPause(bool isPaused)
        {
            if(!isPaused && Application.platform == RuntimePlatform.Android && isLocationServiceAsked)
                CallGameCallback();
        }

        internal static void AskForLocationPermissionAndService(LocationPopupParams popupParams, Action<bool, bool> callback)
        {
            RGLocationPermission.popupParams = popupParams;
            callbackToGame = callback;

            if (Application.isEditor)
            {
                // In the editor both status checks return true, so the game gets true, true at
                // once.
                CallGameCallback();
                return;
            }

            switch (DeviceInfoManager.GetPlatform())
            {
                case Plateform.ANDROID:
                case Plateform.AMAZON:
                    AndroidLocation.RequestLocationPermissionForAndroid(popupParams.permissionDisabledMsg, popupParams.permissionDisabledMsg, (isPermissionGranted) =>
                    {
                        if (!RGLocationManager.IsLocationServiceEnabled() && RGLocationManager.IsLocationPermissionGranted())
                        {
                            // From here the result comes from whichever happens first: a resume
                            // through OnApplicationPause, or OnLocationServiceNativeCallback.
                            // CallGameCallback clears the callback, so the game is not told twice.
                            isLocationServiceAsked = true;
                            AndroidLocation.AskForLocationService();
                        }
                        else
                        {
                            CallGameCallback();
                        }
                    });
                    break;
                case Plateform.IOS:
                    IOSLocation.AskForLocationService(popupParams.serviceDisabledTitle, popupParams.serviceDisabledMsg, popupParams.okText);
                    break;
            }
        }

        internal static void OnIOSLocationPermissionNativeCallback(string msg)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                CallGameCallback();
            }
            else
            {
                ZalreLiaLogs.Log("RGLocationManager.OnIOSLocationPermissionNativeCallback()->>Unknown Platform: " + Application.platform);
            }
        }

        internal static void OnLocationServiceNativeCallback(string msg)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                isLocationServiceAsked = false;
                CallGameCallback();
                return;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // With the service on, the permission prompt comes next, and the game is told
                // later through OnIOSLocationPermissionNativeCallback.
                if (RGLocationManager.IsLocationServiceEnabled())
                {
                    IOSLocation.AskForLocationPermission(popupParams.permissionDisabledTitle, popupParams.permissionDisabledMsg, popupParams.settingsText, popupParams.cancelText);
                }
                else
                {
                    CallGameCallback();
                }
            }
            else
            {
                ZalreLiaLogs.Log("RGLocationManager.OnLocationServiceNativeCallback()->>Unknown Platform");
            }
        }

        static void CallGameCallback()
        {
            if (callbackToGame != null)
            {
                callbackToGame(RGLocationManager.IsLocationServiceEnabled(), RGLocationManager.IsLocationPermissionGranted());
            }
            else
            {
                ZalreLiaLogs.Log("RGLocationManager.CallGameCallback()->>Callback is null");
            }
            callbackToGame = null;
            isLocationServiceAsked = false;
        }
    }
}
