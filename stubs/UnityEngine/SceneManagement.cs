// Stand-in for the Unity engine's UnityEngine.SceneManagement (headless); not the real engine.
// Scenes are declared to Headless.Scenes by the host; a load runs at the end of a following frame.
using System;
using System.Collections.Generic;
using System.Linq;
using Headless;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly string sceneName;

        internal Scene(string name) { sceneName = name; }

        public string name { get { return sceneName; } }
        public string path { get { return "Assets/Scenes/" + sceneName + ".unity"; } }
        public int buildIndex { get { return Scenes.BuildIndex(sceneName); } }
        public bool isLoaded { get { return sceneName != null; } }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        public bool IsValid() { return sceneName != null; }

        public GameObject[] GetRootGameObjects()
        {
            string n = sceneName;
            return World.AllGameObjects().Where(g => g.transform.parent == null && g.scene.name == n).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.sceneName == b.sceneName; }
        public static bool operator !=(Scene a, Scene b) { return a.sceneName != b.sceneName; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return sceneName == null ? 0 : sceneName.GetHashCode(); }
    }

    public static class SceneManager
    {
        internal static string activeSceneName;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount { get { return activeSceneName == null ? 0 : 1; } }
        public static int sceneCountInBuildSettings { get { return Scenes.Names.Count; } }

        public static Scene GetActiveScene() { return new Scene(activeSceneName); }
        public static Scene GetSceneByName(string name) { return name == activeSceneName ? new Scene(name) : new Scene(null); }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }
        /// <summary>
        /// The mode is dropped, so an Additive request is queued like any other load; Unity would
        /// open the scene alongside those already loaded.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return Scenes.Queue(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Scenes.Queue(sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Scenes.Queue(Scenes.NameOf(sceneBuildIndex)); }

        internal static void RaiseLoaded(string name)
        {
            Scene s = new Scene(name);
            // Every load is reported as Single, even one requested as Additive.
            sceneLoaded?.Invoke(s, LoadSceneMode.Single);
        }

        internal static void RaiseUnloaded(string name) { if (name != null) sceneUnloaded?.Invoke(new Scene(name)); }
        internal static void RaiseActiveChanged(string from, string to) { activeSceneChanged?.Invoke(new Scene(from), new Scene(to)); }
    }
}
