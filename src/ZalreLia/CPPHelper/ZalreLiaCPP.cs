/*
 * Bridges Unity to a native plugin library. A single persistent GameObject carries this component.
 * On Awake it reads a game config file and a blocked-devices list from Resources, registers the
 * Android native helpers and, outside the editor, hands both texts to the native plugins manager.
 * Unity pause, resume and quit events go to the native lifecycle calls. The static RGA methods
 * pass analytics setup and events straight through. Every native call is skipped in the editor, so
 * the library is only reached on device builds.
 */
using ZalreLia.CPPHelper;
using ZalreLia.Location;
using ZalreLia.Utilities;
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace ZalreLia.CPPHelper
{
    internal class GameBalancingFileInfo
    {
        public string name;
        public bool isUpdated;
        public bool isEncrypted;
        public string filePathInStorage;
    }
    public class ZalreLiaCPPManager : MonoBehaviour
    {
        private const string dllImportValue = "zalrelia";

        /// <summary>
        /// Set in Awake; Initialize checks it so a second manager object is not created.
        /// </summary>
        static ZalreLiaCPPManager _instance;
        #region DllImports

        #region RGLifeCycleUtil
        [DllImport(dllImportValue, EntryPoint = ("_OnPause"))]
        static extern void _OnPause();

        [DllImport(dllImportValue, EntryPoint = ("_OnResume"))]
        static extern void _OnResume();

        [DllImport(dllImportValue, EntryPoint = ("_OnApplicationQuit"))]
        static extern void _OnApplicationQuit();
        #endregion RGLifeCycleUtil

        [DllImport(dllImportValue, EntryPoint = ("_SetDebugFlag"))]
        static extern void _SetDebugFlag(bool value);

        #region PluginsManager
        [DllImport(dllImportValue, EntryPoint = ("_InitializePluginsManager"))]
        static extern void _InitializePluginsManager(string gameId);

        [DllImport(dllImportValue, EntryPoint = ("_InitializePluginsManagerWithBlockedDevices"))]
        static extern void _InitializePluginsManagerWithBlockedDevices(string gameId, string blockedDevices);
        #endregion PluginsManager

        #region RGA
        [DllImport(dllImportValue, EntryPoint = ("_InitializeRGA"))]
        static extern void _InitializeRGA(string gameId, string rgaCheckUrl, string defaultUrlToSendRGA, string configDataForInit);
        [DllImport(dllImportValue, EntryPoint = ("_SendEvent"))]
        static extern void _SendEvent(string eventName, string subEvent, string currencyName, string currencyValue, string accountBalance);
        #endregion RGA
        #endregion DllImports

        /// <summary>
        /// Adding the component runs Awake at once, which does all the setup; later calls return
        /// early because Awake has stored _instance.
        /// </summary>
        public static void Initialize()
        {
            if (_instance != null)
                return;

            GameObject rgManager = new GameObject("ZalreLiaCPPManager");
            rgManager.AddComponent<ZalreLiaCPPManager>();
        }

        void Awake()
        {
            _instance = this;
            DontDestroyOnLoad(this);

            // The config file name comes from scanning the Resources folder, so each game can use
            // its own name as long as it contains rg_game_info.
            string gameConfigFileName = GetFileName();

            string configInfo = Util.ReadFileFromResourceFolder("SeldeTroData/rg_plugins_config_info/" + gameConfigFileName);
            string blockedIOSDevices = Util.ReadFileFromResourceFolder("SeldeTroData/rg_plugins_config_info/blocked_ios_devices.json");
            // These two run even in the editor. RGAndroidNativeManager.Initilize registers itself
            // with AndroidNativeManager.SetInstance before SetContextForJavaPlugin makes its
            // AndroidNativeManager.CallStatic call.
            DeviceInfoAndroid.Initialize();
            RGAndroidNativeManager.Initilize();

            if (!Application.isEditor)
            {
                SetDebugFlag(ZalreLiaLogs.isZalreLiaDebugOn);
                SetContextForJavaPlugin();
                // The whole config file text goes in as the first argument and the blocked iOS
                // devices JSON as the second.
                _InitializePluginsManagerWithBlockedDevices(configInfo, blockedIOSDevices);
            }
        }

        void OnApplicationPause(bool isPaused)
        {
            if (Application.isEditor)
                return;

            if (isPaused)
            {
                _OnPause();
            }
            else
            {
                _OnResume();
            }
        }

        void OnApplicationQuit()
        {
            if (Application.isEditor)
                return;

            _OnApplicationQuit();
        }

        /// <summary>
        /// Loads every asset in the config folder and keeps the name of the last one whose name
        /// contains rg_game_info. Each asset is unloaded once its name has been read. With no match
        /// the result is empty.
        /// </summary>
        static string GetFileName()
        {
            string fileName = "";
            UnityEngine.Object[] assets = Resources.LoadAll("SeldeTroData/rg_plugins_config_info/");
            
            foreach(UnityEngine.Object asset in assets)
            {
                if (asset.name.Contains("rg_game_info"))
                    fileName = asset.name;
                Resources.UnloadAsset(asset);
            }

            Debug.Log("FileName: " + fileName);
            return fileName;
        }

        #region Plugins Manager
        static void SetContextForJavaPlugin()
        {
            if (Application.isEditor)
                return;

            AndroidNativeManager.CallStatic("com.seldetro.plugins.utilities.Util", "setContext", AndroidNativeManager.GetContextForAndroid());
        }

        static void SetDebugFlag(bool value)
        {
            if (Application.isEditor)
                return;

            _SetDebugFlag(value);
        }
        #endregion Plugins Manager

        #region RGA
        internal static void InitializeRGAnalytics()
        {
            if (Application.isEditor)
                return;

            // A missing or empty value becomes an empty string, so the Contains and Replace calls
            // below never see null.
            string rgaConfigData = PluginsManager.GetVariableValue("RG_PLUGINS_RGA_CONFIG_DATA");
            rgaConfigData = string.IsNullOrEmpty(rgaConfigData) ? "" : rgaConfigData;

            // Every backslash is removed before the text reaches the native RGA initialiser; for
            // example {\"id\":1} becomes {"id":1}.
            if (rgaConfigData.Contains("\\"))
            {
                rgaConfigData = rgaConfigData.Replace("\\", "");
            }

            _InitializeRGA(PluginsManager.gameId, ProjectManager.GetInstance().rgaCheckUrl, ProjectManager.GetInstance().GetDefaultUrlToSendRGA(), rgaConfigData);
        }

        /// <summary>
        /// Forwards all five strings unchanged; in the editor the event is dropped.
        /// </summary>
        public static void SendRGAEvent(string eventName, string subEventName, string currencyName, string currencyValue, string accountBalance)
        {
            if (Application.isEditor)
                return;

            _SendEvent(eventName, subEventName, currencyName, currencyValue, accountBalance);
        }
        #endregion RGA
    }
}
