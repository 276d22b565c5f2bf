// Stand-in for the Unity engine's services: Time, Debug, Application, PlayerPrefs, Screen, Input, Resources and
// their enums (headless); not the real engine. Logs go to standard output; PlayerPrefs live in a JSON file in the
// data folder; Resources are read from the Resources folder next to the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Headless;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static float dt;

        public static float time { get { return (float)now; } }
        public static double timeAsDouble { get { return now; } }
        public static float deltaTime { get { return dt * timeScale; } }
        public static float unscaledDeltaTime { get { return dt; } }
        public static float unscaledTime { get { return (float)now; } }
        public static float realtimeSinceStartup { get { return (float)now; } }
        public static double realtimeSinceStartupAsDouble { get { return now; } }
        public static float timeSinceLevelLoad { get { return (float)(now - World.levelLoadTime); } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return (float)now; } }
        /// <summary>
        /// This stub returns the current scaled delta unchanged, with no smoothing across frames as
        /// Unity applies.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Console.WriteLine(Text(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.WriteLine("[Warning] " + Text(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + Text(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            World.Exceptions.Add(exception);
            Console.WriteLine("[Exception] " + exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }

        public static void LogException(Exception exception, Object context) { LogException(exception); }

        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + Text(message)); }

        /// <summary>
        /// These draw calls and Break do nothing here; in the Unity editor they draw lines in the
        /// Scene view and pause play mode.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void Break() { }
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = 18
    }

    public enum ApplicationInstallMode { Unknown, Store, DeveloperBuild, Adhoc, Enterprise, Editor }

    public static class Application
    {
        /// <summary>The host may set this (e.g. for an "offline" command).</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>GAME_DATA_DIR, or "data" under the current directory; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "data");
                dir = Path.GetFullPath(dir).TrimEnd('/', '\\');
                Directory.CreateDirectory(dir);
                return dir.Replace('\\', '/');
            }
        }

        public static string dataPath
        {
            get
            {
                string dir = persistentDataPath + "/Assets";
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string temporaryCachePath { get { string d = persistentDataPath + "/Temp"; Directory.CreateDirectory(d); return d; } }

        public static bool isEditor { get { return true; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isFocused { get { return !World.paused; } }
        public static bool isBatchMode { get { return true; } }
        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsEditor : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXEditor : RuntimePlatform.LinuxEditor; }
        }

        /// <summary>
        /// This stub always reports English, whereas Unity reports the language of the operating
        /// system.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.example.idleclicker";
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "Studio";
        public static string unityVersion { get { return "2019.4.0f1"; } }
        public static string absoluteURL { get { return ""; } }
        public static ApplicationInstallMode installMode { get { return ApplicationInstallMode.Editor; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static event Action quitting;
        /// <summary>
        /// Nothing in this stub raises this event, so Debug.Log and its variants never reach
        /// subscribers; Unity invokes it for every logged message.
        /// </summary>
        public static event Action<string, string, LogType> logMessageReceived;

        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }

        public static void Quit() { Quit(0); }

        /// <summary>
        /// The exit code is ignored here; a Unity player uses it as the process exit code.
        /// </summary>
        public static void Quit(int exitCode)
        {
            Console.WriteLine("[Quit]");
            World.RaiseQuit();
        }

        internal static void RaiseQuitting() { quitting?.Invoke(); }
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.json, loaded lazily, saved on each Set* and Save.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, int> ints;
        static Dictionary<string, float> floats;
        static Dictionary<string, string> strings;

        static string FilePath { get { return Application.persistentDataPath + "/PlayerPrefs.json"; } }

        static void Ensure()
        {
            string path = FilePath;
            if (loadedFrom == path) return;
            loadedFrom = path;
            ints = new Dictionary<string, int>();
            floats = new Dictionary<string, float>();
            strings = new Dictionary<string, string>();
            if (!File.Exists(path)) return;
            try
            {
                JObject o = JObject.Parse(File.ReadAllText(path));
                foreach (var p in (JObject)o["ints"] ?? new JObject()) ints[p.Key] = (int)p.Value;
                foreach (var p in (JObject)o["floats"] ?? new JObject()) floats[p.Key] = (float)p.Value;
                foreach (var p in (JObject)o["strings"] ?? new JObject()) strings[p.Key] = (string)p.Value;
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs file unreadable, starting empty: " + e.Message);
            }
        }

        /// <summary>Forget the in-memory copy; the next call reads the file again.</summary>
        internal static void Reload() { loadedFrom = null; }

        public static void Save()
        {
            Ensure();
            JObject o = new JObject
            {
                ["ints"] = JObject.FromObject(ints),
                ["floats"] = JObject.FromObject(floats),
                ["strings"] = JObject.FromObject(strings)
            };
            File.WriteAllText(FilePath, o.ToString(Formatting.Indented));
        }

        public static void SetInt(string key, int value) { Ensure(); Remove(key); ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Ensure(); Remove(key); floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Ensure(); Remove(key); strings[key] = value ?? ""; Save(); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { Ensure(); return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { Ensure(); return floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { Ensure(); return strings.TryGetValue(key, out string v) ? v : defaultValue; }

        public static bool HasKey(string key) { Ensure(); return ints.ContainsKey(key) || floats.ContainsKey(key) || strings.ContainsKey(key); }

        public static void DeleteKey(string key) { Ensure(); Remove(key); Save(); }

        public static void DeleteAll() { Ensure(); ints.Clear(); floats.Clear(); strings.Clear(); Save(); }

        static void Remove(string key) { ints.Remove(key); floats.Remove(key); strings.Remove(key); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get { return 440f; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool fullScreen { get; set; } = true;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        /// <summary>
        /// The size changes at once, and the fullscreen argument is ignored; Unity applies a
        /// resolution switch at the end of the current frame and sets the fullscreen mode from it.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    /// <summary>State for the current frame; the host sets it through Headless.Device.</summary>
    public static class Input
    {
        internal static Vector3 mousePos = new Vector3(540, 960, 0);
        internal static readonly bool[] mouseDown = new bool[3], mouseHeld = new bool[3], mouseUp = new bool[3];
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return mousePos; } }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && mouseDown[button]; }
        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && mouseHeld[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && mouseUp[button]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        /// <summary>
        /// Key names are parsed as KeyCode enum names, case-insensitively, and an unknown name
        /// gives false. Unity expects its own input names such as "left shift" and throws
        /// ArgumentException for an unknown one.
        /// </summary>
        public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k); }
        public static bool GetKey(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKey(k); }
        public static bool anyKeyDown { get { return keysDown.Count > 0 || mouseDown.Any(b => b); } }
        public static bool anyKey { get { return keysHeld.Count > 0 || mouseHeld.Any(b => b); } }
        /// <summary>
        /// Only "Cancel" (Escape) and "Fire1" (left mouse) are mapped, and any other name gives
        /// false. Unity reads buttons from the input manager and throws ArgumentException for a
        /// name that is not set up there.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Cancel" ? GetKeyDown(KeyCode.Escape) : buttonName == "Fire1" && GetMouseButtonDown(0); }
        /// <summary>
        /// Every axis reads 0 in this stub; Unity returns the axis value from the input manager and
        /// throws for an undefined axis.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }
        /// <summary>
        /// Left mouse button state stands in for a single touch, so touchCount can be 1 while
        /// touchSupported is false; Unity on a device without touch reports 0.
        /// </summary>
        public static int touchCount { get { return mouseHeld[0] || mouseUp[0] ? 1 : 0; } }
        public static bool touchSupported { get { return false; } }
        public static bool multiTouchEnabled { get; set; }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
            // The emulated touch never reports the Moved phase, and fingerId and deltaPosition
            // stay zero.
            return new Touch { position = mousePos, phase = mouseDown[0] ? TouchPhase.Began : mouseUp[0] ? TouchPhase.Ended : TouchPhase.Stationary, tapCount = 1 };
        }

        public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
    }

    /// <summary>Reads AppContext.BaseDirectory/Resources: .json/.txt/.bytes/... files become TextAssets.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(path);
            if (file == null) return null;
            Object asset = LoadFile(file);
            // Every file loads as a TextAsset, so requests for other types such as Texture2D,
            // Sprite or GameObject give null, unlike Unity, which returns the imported asset.
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Root, path.Trim('/'));
            List<Object> list = new List<Object>();
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                {
                    if (f.EndsWith(".meta")) continue;
                    Object a = LoadFile(f);
                    if (a != null && systemTypeInstance.IsInstanceOfType(a)) list.Add(a);
                }
            }
            else
            {
                Object single = Load(path, systemTypeInstance);
                if (single != null) list.Add(single);
            }
            return list.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var kv in cache.Where(kv => ReferenceEquals(kv.Value, assetToUnload)).ToList()) cache.Remove(kv.Key);
        }

        /// <summary>
        /// This call returns an operation that is already done and leaves the cache untouched;
        /// Unity frees assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.isDone = true; return op; }

        static string FindFile(string path)
        {
            string full = Path.Combine(Root, path.Trim('/'));
            string dir = Path.GetDirectoryName(full);
            string stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && Path.GetFileNameWithoutExtension(f) == stem)
                .OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
        }

        static Object LoadFile(string file)
        {
            string key = Path.GetFullPath(file);
            if (cache.TryGetValue(key, out Object cached)) return cached;
            Object asset = new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file));
            cache[key] = asset;
            return asset;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
    }
}
