/*
 * Supplies device info objects. DeviceInfo adds nothing to DeviceInfoAndroid.
 * DeviceInfoUnityEditor is a fixed-value implementation registered once with DeviceInfoManager.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

namespace ZalreLia.Utilities
{
    public class DeviceInfo : DeviceInfoAndroid
    {
    }

    public class DeviceInfoUnityEditor : DeviceInformation
    {
        static DeviceInfoUnityEditor _instance;

        /// <summary>
        /// The first call creates and registers the instance; later calls return it without
        /// registering again.
        /// </summary>
        public static DeviceInfoUnityEditor Initialize()
        {
            if (_instance == null)
            {
                _instance = new DeviceInfoUnityEditor();
                DeviceInfoManager.Initialize(_instance);
            }
            return _instance;
        }

        public override string GetDeviceUniqueIdentifier()
        {
            return Util.GetUnityDeviceID();
        }

        /// <summary>
        /// Returns the literal text "null", not a null reference; most string getters below do the
        /// same.
        /// </summary>
        public override string GetVendorId()
        {
            return "null";
        }

        public override string GetDeviceOSVersion()
        {
            return "null";
        }

        public override string GetDeviceModel()
        {
            return "null";
        }

        public override string GetDeviceMACId()
        {
            return "null";
        }

        public override string GetDeviceMACIdSHA1()
        {
            return "null";
        }

        public override string GetDeviceODIN1()
        {
            return "null";
        }

        public override string GetDeviceManufacturer()
        {
            return "Unity Editor";
        }

        public override int GetDeviceAPILevel()
        {
            return 8;
        }

        public override string GetBuildVersion()
        {
            return "null";
        }

        public override string GetAdvertiserId()
        {
            return "null";
        }

        public override string GetBundleIdentifier()
        {
            return "null";
        }

        public override string GetApplicationName()
        {
            return "null";
        }

        /// <summary>
        /// Returns the inherited deviceCurrentCountry field, so its value is set outside this
        /// class.
        /// </summary>
        public override string GetDeviceCurrentCountry()
        {
            return deviceCurrentCountry;
        }

        /// <summary>
        /// Returns an empty string here, unlike the "null" text used by most other getters.
        /// </summary>
        public override string GetCPU_ABI1()
        {
            return string.Empty;
        }

        public override string GetCPU_ABI2()
        {
            return string.Empty;
        }

        public override bool IsBuildPirated()
        {
            return false;
        }

        /// <summary>
        /// Reports ANDROID, so platform switches that use this object would take the Android/Amazon
        /// branch.
        /// </summary>
        public override Plateform GetPlatform()
        {
            return Plateform.ANDROID;
        }
    }
}
