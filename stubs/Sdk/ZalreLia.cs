// Stand-in for the studio plugin SDK (ZalreLia: manager, logs, game balancing, plugins manager, device info,
// Android helpers, cloud prefs), headless; not the real SDK. Only the names that src/ZalreLia does not declare.
// The balancing server's values are kept in BalancingValues.json (flat key/value) beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Headless;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace ZalreLia
{
    public static class ZalreLiaManager
    {
        /// <summary>
        /// Starts the SDK: creates the game's native helper host (ZalreLia.CPPHelper.ZalreLiaCPPManager) through
        /// its Initialize, which keeps it a single instance.
        /// </summary>
        public static void Initialize()
        {
            ZalreLia.Utilities.ZalreLiaLogs.Log("[ZalreLia] manager initialized");
            Type host = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType("ZalreLia.CPPHelper.ZalreLiaCPPManager", false))
                .FirstOrDefault(t => t != null);
            MethodInfo init = host == null ? null : host.GetMethod("Initialize", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
            if (init != null) init.Invoke(null, null);
        }
    }

    public static class JsonHelper
    {
        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}

namespace ZalreLia.GameBalancing
{
    public static class GameBalancingPlugin
    {
        /// <summary>Loads the balancing values, then calls onInitialized on the next frame.</summary>
        public static void Initialize(string language, bool isDebug, Action onInitialized, bool useLocalValues)
        {
            int count = ZalreLia.Utilities.PluginsManager.Load();
            Debug.Log("[balancing] initialized (" + language + "), " + count + " values");
            SdkFrames.NextFrame(() => { if (onInitialized != null) onInitialized(); });
        }
    }
}

namespace ZalreLia_GameBalancing
{
    /// <summary>The game imports this namespace (LS/PowerUp.cs); nothing in it is used.</summary>
    internal static class Namespace { }
}

namespace ZalreLia.Utilities
{
    public static class ZalreLiaLogs
    {
        public static bool isZalreLiaDebugOn { get; set; }

        public static void Log(string message)
        {
            Debug.Log(message);
        }

        public static void LogError(string message)
        {
            Debug.LogError(message);
        }
    }

    /// <summary>The balancing server's variables, as kept in BalancingValues.json.</summary>
    public static class PluginsManager
    {
        static Dictionary<string, string> values;

        public static string gameId { get; private set; } = "";

        /// <summary>The value of key as text, or null when the server has no such key.</summary>
        public static string GetVariableValue(string key)
        {
            if (values == null) Load();
            string v;
            return key != null && values.TryGetValue(key, out v) ? v : null;
        }

        internal static int Load()
        {
            values = new Dictionary<string, string>();
            string file = Path.Combine(AppContext.BaseDirectory, "BalancingValues.json");
            if (!File.Exists(file))
            {
                Debug.LogWarning("[balancing] " + file + " not found: no values");
                return 0;
            }
            JObject o;
            using (JsonTextReader reader = new JsonTextReader(new StringReader(File.ReadAllText(file))) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
            {
                o = JObject.Load(reader);
            }
            foreach (JProperty p in o.Properties())
            {
                if (p.Value.Type == JTokenType.Null) continue;
                values[p.Name] = p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString(Formatting.None);
            }
            return values.Count;
        }
    }

    public class ProjectManager
    {
        static ProjectManager instance;

        public static ProjectManager GetInstance()
        {
            if (instance == null) instance = new ProjectManager();
            return instance;
        }

        public string rgaCheckUrl { get { return ""; } }

        public string GetDefaultUrlToSendRGA()
        {
            return "";
        }
    }

    public static class Util
    {
        /// <summary>The text of a TextAsset under Resources (path with or without its extension), or null.</summary>
        public static string ReadFileFromResourceFolder(string path)
        {
            string p = path;
            string ext = Path.GetExtension(p);
            if (!string.IsNullOrEmpty(ext)) p = p.Substring(0, p.Length - ext.Length);
            TextAsset asset = Resources.Load<TextAsset>(p);
            return asset == null ? null : asset.text;
        }

        /// <summary>A stable id for this machine and user.</summary>
        public static string GetUnityDeviceID()
        {
            using (SHA1 sha = SHA1.Create())
            {
                byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return string.Concat(h.Select(b => b.ToString("x2")));
            }
        }
    }

    public enum Plateform
    {
        ANDROID,
        IOS,
        AMAZON
    }

    public abstract class DeviceInformation
    {
        protected string deviceCurrentCountry = CurrentCountry();

        static string CurrentCountry()
        {
            try { return System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName; }
            catch (Exception) { return ""; }
        }

        public abstract string GetDeviceUniqueIdentifier();
        public abstract string GetVendorId();
        public abstract string GetDeviceOSVersion();
        public abstract string GetDeviceModel();
        public abstract string GetDeviceMACId();
        public abstract string GetDeviceMACIdSHA1();
        public abstract string GetDeviceODIN1();
        public abstract string GetDeviceManufacturer();
        public abstract int GetDeviceAPILevel();
        public abstract string GetBuildVersion();
        public abstract string GetAdvertiserId();
        public abstract string GetBundleIdentifier();
        public abstract string GetApplicationName();
        public abstract string GetDeviceCurrentCountry();
        public abstract string GetCPU_ABI1();
        public abstract string GetCPU_ABI2();
        public abstract bool IsBuildPirated();
        public abstract Plateform GetPlatform();
    }

    /// <summary>Android device information. There is no Android device headless: ids come from this machine.</summary>
    public class DeviceInfoAndroid : DeviceInformation
    {
        static DeviceInfoAndroid instance;

        public static DeviceInfoAndroid Initialize()
        {
            if (instance == null)
            {
                instance = new DeviceInfoAndroid();
                DeviceInfoManager.Initialize(instance);
            }
            return instance;
        }

        public override string GetDeviceUniqueIdentifier() { return Util.GetUnityDeviceID(); }
        public override string GetVendorId() { return ""; }
        public override string GetDeviceOSVersion() { return Environment.OSVersion.VersionString; }
        public override string GetDeviceModel() { return ""; }
        public override string GetDeviceMACId() { return ""; }
        public override string GetDeviceMACIdSHA1() { return ""; }
        public override string GetDeviceODIN1() { return ""; }
        public override string GetDeviceManufacturer() { return ""; }
        public override int GetDeviceAPILevel() { return 0; }
        public override string GetBuildVersion() { return Application.version; }
        public override string GetAdvertiserId() { return ""; }
        public override string GetBundleIdentifier() { return Application.identifier; }
        public override string GetApplicationName() { return ""; }
        public override string GetDeviceCurrentCountry() { return deviceCurrentCountry; }
        public override string GetCPU_ABI1() { return ""; }
        public override string GetCPU_ABI2() { return ""; }
        public override bool IsBuildPirated() { return false; }
        public override Plateform GetPlatform() { return Plateform.ANDROID; }
    }

    public static class DeviceInfoManager
    {
        static DeviceInformation info;

        /// <summary>The first registered device information is kept.</summary>
        public static void Initialize(DeviceInformation deviceInformation)
        {
            if (info == null) info = deviceInformation;
        }

        public static string GetDeviceUniqueIdentifier()
        {
            return info == null ? Util.GetUnityDeviceID() : info.GetDeviceUniqueIdentifier();
        }

        public static Plateform GetPlatform()
        {
            return info == null ? Plateform.ANDROID : info.GetPlatform();
        }
    }

    /// <summary>Calls into Android Java classes through the instance the game registers (RGAndroidNativeManager).</summary>
    public abstract class AndroidNativeManager
    {
        static AndroidNativeManager instance;

        protected AndroidNativeManager() { }

        public static void SetInstance(AndroidNativeManager manager)
        {
            instance = manager;
        }

        public static void CallStatic(string className, string methodName, params object[] parameters)
        {
            if (instance == null) { ZalreLiaLogs.LogError("AndroidNativeManager: no instance set"); return; }
            instance.CallStaticMethod(className, methodName, parameters);
        }

        /// <summary>The current Android activity (UnityPlayer.currentActivity), or null.</summary>
        public static object GetContextForAndroid()
        {
            if (instance == null) return null;
            return instance.GetAndroidJavaObjectStatic("com.unity3d.player.UnityPlayer", "currentActivity");
        }

        protected abstract void CallMethod(string className, string methodName, object[] parameters);
        protected abstract ReturnType CallMethod<ReturnType>(string className, string methodName, object[] parameters);
        protected abstract void CallStaticMethod(string className, string methodName, object[] parameters);
        protected abstract ReturnType CallStaticMethod<ReturnType>(string className, string methodName, object[] parameters);
        protected abstract object GetAndroidJavaObjectStatic(string className, string variableName);
        protected abstract void SetAndroidVariableStatic<Type>(string className, string variableName, Type value);
    }

    public class PermissionData
    {
        public string name;
    }

    /// <summary>Android runtime permissions. Headless there is no Android: nothing is granted.</summary>
    public static class AndroidPermissionUtil
    {
        public static string PERMISSION_FINE_LOCATION { get { return "android.permission.ACCESS_FINE_LOCATION"; } }

        public static bool IsPermissionGranted(string permission)
        {
            return false;
        }

        /// <summary>Answers on the next frame with the asked permission, not granted.</summary>
        public static void RequestSelectiveAndroidPermission(string educationalMsg, string appSettingDialogMsg, string permission, Action<List<PermissionData>> callback)
        {
            Debug.Log("[android] permission asked: " + permission + " (not granted)");
            SdkFrames.NextFrame(() =>
            {
                if (callback != null) callback(new List<PermissionData> { new PermissionData { name = permission } });
            });
        }
    }

    public class LocationPopupParams
    {
        public string serviceDisabledTitle;
        public string serviceDisabledMsg;
        public string permissionDisabledTitle;
        public string permissionDisabledMsg;
        public string settingsText;
        public string okText;
        public string cancelText;
    }

    public abstract class PluginsCloudPref
    {
        public static PluginsCloudPref instance { get; set; }

        protected PluginsCloudPref() { }

        protected abstract void SyncDataWithCloudPref(Dictionary<string, object> cloudDataDict);
    }
}
