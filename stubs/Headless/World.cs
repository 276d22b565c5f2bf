// Headless runtime (stand-in for the Unity engine's player loop internals; not the real engine):
// the object registry, lifecycle messages, destroy, coroutines and Invoke. See Frames.cs for the overview.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Headless
{
    /// <summary>Every live GameObject, plus helpers for the host and tests.</summary>
    public static class World
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<double, Object>> timedDestroy = new List<KeyValuePair<double, Object>>();

        /// <summary>Every exception caught from game code (messages, coroutines, Invoke) and Debug.LogException.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>True once Application.Quit was called (or Device.Quit).</summary>
        public static bool QuitRequested { get; internal set; }

        internal static string BuildingScene;
        internal static int suspend;
        internal static double levelLoadTime;
        internal static bool paused;

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>Snapshot of every live GameObject (active or not) in creation order.</summary>
        public static GameObject[] AllGameObjects() { return objects.Where(g => !g.destroyed).ToArray(); }

        /// <summary>"Root/Child/Name" of an object.</summary>
        public static string PathOf(GameObject go)
        {
            if (ReferenceEquals(go, null)) return "";
            List<string> parts = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent) parts.Add(t.gameObject.name);
            parts.Reverse();
            return string.Join("/", parts);
        }

        public static string PathOf(Component c) { return ReferenceEquals(c, null) ? "" : PathOf(c.gameObject); }

        /// <summary>The first live object (active or not) whose path is exactly "Root/Child/Name".</summary>
        public static GameObject FindByPath(string path)
        {
            path = path.Trim('/');
            return AllGameObjects().FirstOrDefault(g => PathOf(g) == path);
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (GameObject g in objects)
            {
                if (g.destroyed || g.transform.parent != null) continue;
                if (ReferenceEquals(g.transform, t)) return i;
                i++;
            }
            return -1;
        }

        /// <summary>Destroys every object, stops coroutines and Invokes, resets the clock, input and flags, and
        /// forgets the PlayerPrefs and Resources copies in memory (for tests that start a fresh game).</summary>
        public static void Reset()
        {
            // The old world closes as an app does: disabled and destroyed, so what it subscribed in OnEnable is let go.
            foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            objects.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Exceptions.Clear();
            QuitRequested = false;
            paused = false;
            suspend = 0;
            BuildingScene = null;
            Time.now = 0;
            Time.dt = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            levelLoadTime = 0;
            SceneManager.activeSceneName = null;
            Scenes.ResetPending();
            Device.ResetInput();
            PlayerPrefs.Reload();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        // ---- components and lifecycle ----
        [ThreadStatic] internal static GameObject constructingFor;

        internal static Component CreateComponent(GameObject go, Type type)
        {
            GameObject prev = constructingFor;
            constructingFor = go;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            finally { constructingFor = prev; }
            c.go = go;
            go.components.Add(c);
            return c;
        }

        internal static void ComponentAdded(Component c)
        {
            if (suspend > 0) return;
            if (c is MonoBehaviour mb && c.go.activeInHierarchy)
            {
                Awake(mb);
                if (mb.enabledFlag && mb.go.activeInHierarchy && !mb.destroyed) Enable(mb);
            }
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Messages.Send(mb, "Awake");
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.onEnableCalled || mb.destroyed) return;
            mb.onEnableCalled = true;
            Messages.Send(mb, "OnEnable");
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Messages.Send(mb, "OnDisable");
        }

        /// <summary>Awake every not-yet-awoken component on active objects under root (or everywhere), then OnEnable.</summary>
        internal static void AwakeAndEnable(IEnumerable<GameObject> scope)
        {
            List<GameObject> list = scope.ToList();
            foreach (GameObject g in list)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.awoken && g.activeInHierarchy) Awake(mb);
                }
            }
            foreach (GameObject g in list)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && mb.enabledFlag && g.activeInHierarchy) Enable(mb);
                }
            }
        }

        internal static void ActivationChanged(GameObject root, bool wasActive)
        {
            if (suspend > 0) return;
            bool now = root.activeInHierarchy;
            if (now == wasActive) return;
            if (now)
            {
                foreach (GameObject g in root.SelfAndDescendants(false).ToArray())
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (!(c is MonoBehaviour mb) || !g.activeInHierarchy) continue;
                        Awake(mb);
                        if (mb.enabledFlag && g.activeInHierarchy) Enable(mb);
                    }
                }
            }
            else
            {
                foreach (GameObject g in root.SelfAndDescendants(true).ToArray())
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb)
                        {
                            Disable(mb);
                            Coroutines.StopAll(mb);
                            Invokes.Cancel(mb, null);
                        }
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (suspend > 0 || b.destroyed || !(b is MonoBehaviour mb) || b.go == null || !b.go.activeInHierarchy) return;
            if (b.enabledFlag)
            {
                Awake(mb);
                Enable(mb);
            }
            else
            {
                Disable(mb);
            }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj)
        {
            if (obj.destroyPending) return;
            obj.destroyPending = true;
            pendingDestroy.Add(obj);
        }

        internal static void DestroyLater(Object obj, float t) { timedDestroy.Add(new KeyValuePair<double, Object>(Time.now + t, obj)); }

        internal static void ProcessTimedDestroys()
        {
            foreach (var kv in timedDestroy.ToArray())
            {
                if (kv.Key <= Time.now + 1e-6)
                {
                    timedDestroy.Remove(kv);
                    if (kv.Value) QueueDestroy(kv.Value);
                }
            }
        }

        internal static void ProcessPendingDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = go.SelfAndDescendants(true).ToList();
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb) Disable(mb);
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb)
                        {
                            if (mb.awoken) Messages.Send(mb, "OnDestroy");
                            Coroutines.StopAll(mb);
                            Invokes.Cancel(mb, null);
                        }
                    }
                }
                go.transform.RemoveFromParent();
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken) Messages.Send(mb, "OnDestroy");
                    Coroutines.StopAll(mb);
                    Invokes.Cancel(mb, null);
                }
                comp.destroyed = true;
                if (comp.go != null) comp.go.components.Remove(comp);
            }
            else
            {
                if (obj is ScriptableObject)
                {
                    Messages.Send(obj, "OnDisable");
                    Messages.Send(obj, "OnDestroy");
                }
                obj.destroyed = true;
            }
        }

        internal static void RaiseQuit()
        {
            QuitRequested = true;
            foreach (MonoBehaviour mb in ActiveBehaviours()) Messages.Send(mb, "OnApplicationQuit");
            Application.RaiseQuitting();
        }

        internal static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in AllGameObjects())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enabledFlag) list.Add(mb);
                }
            }
            return list;
        }
    }

    /// <summary>Unity messages called by name on private or public instance methods (own or inherited).</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>argCount -1: prefer 0 parameters, else 1.</summary>
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (cache.TryGetValue(key, out MethodInfo m)) return m;
            m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && !x.IsGenericMethodDefinition).ToArray();
                if (ms.Length == 0) continue;
                if (argCount >= 0) m = ms.FirstOrDefault(x => x.GetParameters().Length == argCount);
                else m = ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 1);
                if (m != null) break;
            }
            cache[key] = m;
            return m;
        }

        internal static bool Has(Object target, string name) { return Find(target.GetType(), name, 0) != null; }

        /// <summary>Calls the message if the object has it; exceptions are logged like Unity does.</summary>
        internal static bool Send(Object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null) return false;
            Call(target, m, args);
            return true;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static bool SendWithValue(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = value != null ? (Find(mb.GetType(), name, 1) ?? Find(mb.GetType(), name, 0)) : (Find(mb.GetType(), name, 0) ?? Find(mb.GetType(), name, 1));
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { value };
            Call(mb, m, args);
            return true;
        }

        internal static IEnumerator InvokeCoroutineMethod(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = value != null ? (Find(mb.GetType(), name, 1) ?? Find(mb.GetType(), name, 0)) : (Find(mb.GetType(), name, 0) ?? Find(mb.GetType(), name, 1));
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { value };
            return Call(mb, m, args) as IEnumerator;
        }
    }

    internal sealed class CoroutineState
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int resumeFrame;
        internal bool endOfFrame;
        internal double until = double.NegativeInfinity;
        internal CoroutineState waitOn;
        internal AsyncOperation op;
        internal CustomYieldInstruction custom;
    }

    /// <summary>The coroutine runner.</summary>
    internal static class Coroutines
    {
        static readonly List<CoroutineState> running = new List<CoroutineState>();

        internal static void Clear() { foreach (CoroutineState s in running) s.done = true; running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (owner.destroyed || owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            CoroutineState st = new CoroutineState { owner = owner, name = name, root = routine };
            st.stack.Push(routine);
            Coroutine handle = new Coroutine();
            handle.state = st;
            running.Add(st);
            Advance(st);
            return handle;
        }

        static void Finish(CoroutineState st)
        {
            st.done = true;
            running.Remove(st);
            // a coroutine yielding this one resumes in the same frame, like Unity
            foreach (CoroutineState w in running.ToArray())
            {
                if (ReferenceEquals(w.waitOn, st) && !w.done && Time.frameCount >= w.resumeFrame && !w.owner.destroyed) Advance(w);
            }
        }

        static void Advance(CoroutineState st)
        {
            st.waitOn = null;
            st.op = null;
            st.custom = null;
            st.endOfFrame = false;
            st.until = double.NegativeInfinity;
            while (!st.done)
            {
                IEnumerator top = st.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(st);
                    return;
                }
                if (st.done) return;
                if (!moved)
                {
                    st.stack.Pop();
                    if (st.stack.Count == 0) { Finish(st); return; }
                    continue;
                }
                object y = top.Current;
                st.resumeFrame = Time.frameCount + 1;
                switch (y)
                {
                    case null:
                        return;
                    case WaitForSeconds w:
                        st.until = Time.now + w.seconds;
                        return;
                    case WaitForEndOfFrame _:
                        st.endOfFrame = true;
                        st.resumeFrame = Time.frameCount;
                        return;
                    case Coroutine c:
                        st.waitOn = c.state;
                        return;
                    case AsyncOperation a:
                        st.op = a;
                        return;
                    case CustomYieldInstruction cy:
                        st.custom = cy;
                        return;
                    case IEnumerator nested:
                        st.stack.Push(nested);
                        continue;
                    default:
                        return; // int and anything else: one frame
                }
            }
        }

        static bool Ready(CoroutineState st)
        {
            if (st.endOfFrame) return false;
            if (Time.frameCount < st.resumeFrame) return false;
            if (Time.now < st.until - 1e-6) return false;
            if (st.waitOn != null && !st.waitOn.done) return false;
            if (st.op != null && !st.op.isDone) return false;
            if (st.custom != null)
            {
                try { if (st.custom.keepWaiting) return false; }
                catch (Exception e) { Debug.LogException(e); Finish(st); return false; }
            }
            return true;
        }

        /// <summary>Resumes every coroutine whose wait is over (once per frame, after Update).</summary>
        internal static void Tick()
        {
            foreach (CoroutineState st in running.ToArray())
            {
                if (st.done) continue;
                if (st.owner.destroyed) { Finish(st); continue; }
                if (Ready(st)) Advance(st);
            }
        }

        internal static void EndOfFrame()
        {
            foreach (CoroutineState st in running.ToArray())
            {
                if (st.done || !st.endOfFrame) continue;
                if (st.owner.destroyed) { Finish(st); continue; }
                if (st.resumeFrame <= Time.frameCount) Advance(st);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return;
            foreach (CoroutineState st in running.ToArray())
            {
                if (st.owner == owner && ReferenceEquals(st.root, routine)) Finish(st);
            }
        }

        /// <summary>
        /// The owner argument is ignored, so a handle stops its coroutine whichever behaviour it is
        /// passed to; Unity stops only coroutines that were started on the behaviour StopCoroutine
        /// is called on.
        /// </summary>
        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine == null || routine.state == null) return;
            Finish(routine.state);
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (CoroutineState st in running.ToArray())
            {
                if (ReferenceEquals(st.owner, owner) && st.name == name) Finish(st);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (CoroutineState st in running.ToArray())
            {
                if (ReferenceEquals(st.owner, owner)) Finish(st);
            }
        }

        internal static int Count { get { return running.Count; } }
    }

    /// <summary>MonoBehaviour.Invoke / InvokeRepeating by method name.</summary>
    internal static class Invokes
    {
        sealed class Entry
        {
            internal MonoBehaviour owner;
            internal string name;
            internal double due;
            internal float repeat;
            internal long seq;
        }

        static readonly List<Entry> entries = new List<Entry>();
        static long seq;

        internal static void Clear() { entries.Clear(); }

        internal static void Add(MonoBehaviour owner, string name, float delay, float repeat)
        {
            entries.Add(new Entry { owner = owner, name = name, due = Time.now + Math.Max(0f, delay), repeat = repeat, seq = seq++ });
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            entries.RemoveAll(e => ReferenceEquals(e.owner, owner) && (name == null || e.name == name));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return entries.Any(e => ReferenceEquals(e.owner, owner) && (name == null || e.name == name));
        }

        internal static void Tick()
        {
            foreach (Entry e in entries.OrderBy(x => x.due).ThenBy(x => x.seq).ToArray())
            {
                if (!entries.Contains(e)) continue;
                if (e.owner.destroyed) { entries.Remove(e); continue; }
                if (e.due > Time.now + 1e-6) continue;
                if (e.repeat > 0f) e.due += e.repeat;
                else entries.Remove(e);
                MethodInfo m = Messages.Find(e.owner.GetType(), e.name, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
                    continue;
                }
                Messages.Call(e.owner, m, new object[0]);
            }
        }
    }
}
