// Headless runtime (stand-in for the Unity engine's scene loading and the scene file's inspector references;
// not the real engine). See Frames.cs for the overview.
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
    /// <summary>One object of a declared scene: a GameObject named after Type (or Name) carrying Type.</summary>
    public sealed class SceneObject
    {
        public Type Type;
        public string Name;
        /// <summary>"A/B": parent path inside the scene; missing parents are created as plain objects.</summary>
        public string Parent;
        public string Tag;
        public Type[] Extra = new Type[0];
        public bool Active = true;

        public SceneObject(Type type) { Type = type; }
    }

    public static class Scenes
    {
        static readonly Dictionary<string, List<SceneObject>> registry = new Dictionary<string, List<SceneObject>>();
        static readonly List<string> order = new List<string>();
        static readonly List<KeyValuePair<string, AsyncOperation>> pending = new List<KeyValuePair<string, AsyncOperation>>();
        static readonly Dictionary<AsyncOperation, int> queuedAt = new Dictionary<AsyncOperation, int>();

        /// <summary>After the scene's objects are made, before the filler. Args: scene name, declared objects in order.</summary>
        public static Action<string, IReadOnlyList<GameObject>> Built;

        /// <summary>After the filler, before Awake. Args: scene name, declared objects in order.</summary>
        public static Action<string, IReadOnlyList<GameObject>> Adjust;

        /// <summary>Asked first for every inspector field: (field, owning object) → value to set, or null.</summary>
        public static Func<FieldInfo, object, object> FieldValue;

        /// <summary>Returned by FieldValue to leave a field as it is (no filling).</summary>
        public static readonly object Skip = new object();

        /// <summary>Number of entries for an array / List field, or null for the default.</summary>
        public static Func<FieldInfo, int?> ArraySize;

        public static IReadOnlyList<string> Names { get { return order; } }

        public static void Declare(string scene, params SceneObject[] objects)
        {
            if (!registry.ContainsKey(scene)) order.Add(scene);
            registry[scene] = objects.ToList();
        }

        public static void Declare(string scene, params Type[] types) { Declare(scene, types.Select(t => new SceneObject(t)).ToArray()); }

        internal static int BuildIndex(string name) { return name == null ? -1 : order.IndexOf(name); }
        internal static string NameOf(int index) { return index >= 0 && index < order.Count ? order[index] : null; }

        internal static void ResetPending() { pending.Clear(); queuedAt.Clear(); }

        internal static AsyncOperation Queue(string name)
        {
            AsyncOperation op = new AsyncOperation();
            if (name == null || !registry.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            pending.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            queuedAt[op] = Time.frameCount;
            return op;
        }

        internal static void ProcessPending()
        {
            if (pending.Count == 0) return;
            foreach (var kv in pending.ToArray())
            {
                AsyncOperation op = kv.Value;
                if (queuedAt[op] >= Time.frameCount) continue;
                if (!op.allowSceneActivation) { op.progress = 0.9f; continue; }
                // loads of the same scene queued together are done as one
                var same = pending.Where(p => p.Key == kv.Key && queuedAt[p.Value] < Time.frameCount && p.Value.allowSceneActivation).ToList();
                // Every due load of this scene that allows activation is taken off the queue here
                // and served by a single LoadScene call, and each of them then reports isDone.
                // Unity carries out each queued load on its own.
                foreach (var s in same) pending.Remove(s);
                LoadScene(kv.Key);
                foreach (var s in same) { queuedAt.Remove(s.Value); s.Value.isDone = true; }
            }
        }

        /// <summary>Loads the scene now (see Frames.cs for the steps).</summary>
        public static void LoadScene(string name)
        {
            if (!registry.TryGetValue(name, out List<SceneObject> decl))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            string previous = SceneManager.activeSceneName;
            foreach (GameObject g in World.AllGameObjects())
            {
                if (!g.destroyed && g.transform.parent == null && !g.dontDestroy) World.DestroyNow(g);
            }
            SceneManager.RaiseUnloaded(previous);

            List<GameObject> declared = new List<GameObject>();
            World.BuildingScene = name;
            World.suspend++;
            try
            {
                Dictionary<string, GameObject> paths = new Dictionary<string, GameObject>();
                foreach (SceneObject so in decl)
                {
                    GameObject go = new GameObject(so.Name ?? so.Type.Name);
                    go.sceneName = name;
                    if (!string.IsNullOrEmpty(so.Parent)) go.transform.SetParent(ParentFor(so.Parent.Trim('/'), paths, name).transform, false);
                    if (so.Tag != null) go.tag = so.Tag;
                    go.AddComponent(so.Type);
                    foreach (Type extra in so.Extra ?? new Type[0]) go.AddComponent(extra);
                    go.activeSelfFlag = so.Active;
                    declared.Add(go);
                }
                Built?.Invoke(name, declared);
                Filler.Fill(name);
                Adjust?.Invoke(name, declared);
            }
            finally
            {
                World.suspend--;
                World.BuildingScene = null;
            }
            SceneManager.activeSceneName = name;
            World.levelLoadTime = Time.now;
            World.AwakeAndEnable(World.AllGameObjects());
            if (previous != name) SceneManager.RaiseActiveChanged(previous, name);
            SceneManager.RaiseLoaded(name);
        }

        static GameObject ParentFor(string path, Dictionary<string, GameObject> paths, string scene)
        {
            if (paths.TryGetValue(path, out GameObject found)) return found;
            int slash = path.LastIndexOf('/');
            GameObject go = new GameObject(slash < 0 ? path : path.Substring(slash + 1));
            go.sceneName = scene;
            if (slash >= 0) go.transform.SetParent(ParentFor(path.Substring(0, slash), paths, scene).transform, false);
            paths[path] = go;
            return go;
        }

        internal static bool InScene(GameObject g, string scene)
        {
            GameObject root = g.RootObject();
            return root.dontDestroy || root.sceneName == scene;
        }
    }

    /// <summary>Fills inspector references the way the scene file would (see Frames.cs).</summary>
    internal static class Filler
    {
        static readonly Assembly engine = typeof(Object).Assembly;
        const int MaxDepth = 6;

        struct Work
        {
            internal object target;
            internal GameObject owner;
            internal int depth;
        }

        static Queue<Work> queue;
        static string scene;

        internal static void Fill(string sceneName)
        {
            scene = sceneName;
            queue = new Queue<Work>();
            foreach (GameObject g in World.AllGameObjects())
            {
                if (g.sceneName != sceneName || !Scenes.InScene(g, sceneName) || g.RootObject().dontDestroy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (IsGameComponent(c.GetType())) queue.Enqueue(new Work { target = c, owner = g, depth = 0 });
                }
            }
            while (queue.Count > 0)
            {
                Work w = queue.Dequeue();
                FillObject(w.target, w.owner, w.depth);
            }
            queue = null;
        }

        internal static bool IsGameComponent(Type t) { return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != engine; }

        static IEnumerable<FieldInfo> InspectorFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t.Assembly != engine; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    yield return f;
                }
            }
        }

        static bool IsNull(object v) { return v == null || (v is Object o && o == null); }

        /// <summary>
        /// A null field gets a found instance or a newly made object here, not a saved reference. A
        /// game component therefore never sees the null or specific value a real scene file could
        /// hold, unless the FieldValue hook supplies it or returns Skip.
        /// </summary>
        static void FillObject(object target, GameObject owner, int depth)
        {
            foreach (FieldInfo f in InspectorFields(target.GetType()))
            {
                try
                {
                    object hv = Scenes.FieldValue?.Invoke(f, target);
                    if (ReferenceEquals(hv, Scenes.Skip)) continue;
                    if (hv != null) { f.SetValue(target, hv); continue; }
                    object cur = f.GetValue(target);
                    Type ft = f.FieldType;
                    if (ft.IsArray || IsList(ft))
                    {
                        IList list = cur as IList;
                        if (list != null && list.Count > 0)
                        {
                            Type et = ElementType(ft);
                            for (int i = 0; i < list.Count; i++)
                            {
                                if (IsNull(list[i]))
                                {
                                    object e = Make(f, et, owner, f.Name + "[" + i + "]", depth, i);
                                    if (e != null) list[i] = e;
                                }
                            }
                            continue;
                        }
                        object made = MakeCollection(f, ft, owner, depth);
                        if (made != null) f.SetValue(target, made);
                        continue;
                    }
                    if (!IsNull(cur)) continue;
                    object v = Make(f, ft, owner, f.Name, depth, 0);
                    if (v != null) f.SetValue(target, v);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Filler: " + target.GetType().Name + "." + f.Name + ": " + e.Message);
                }
            }
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
        static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

        static bool IsObjectLike(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t == typeof(AnimationCurve);
        }

        static object MakeCollection(FieldInfo f, Type ft, GameObject owner, int depth)
        {
            if (ft.IsArray && ft.GetArrayRank() != 1) return null;
            Type et = ElementType(ft);
            int n = Scenes.ArraySize?.Invoke(f) ?? (IsObjectLike(et) ? 1 : 0);
            IList result;
            if (ft.IsArray) result = Array.CreateInstance(et, n);
            else
            {
                result = (IList)Activator.CreateInstance(ft);
                for (int i = 0; i < n; i++) result.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
            }
            for (int i = 0; i < n; i++)
            {
                object e = Make(f, et, owner, f.Name + "[" + i + "]", depth, i);
                if (e != null) result[i] = e;
            }
            return result;
        }

        static GameObject BlankChild(GameObject owner, string name)
        {
            GameObject child = new GameObject(name);
            child.sceneName = scene;
            child.transform.SetParent(owner.transform, false);
            return child;
        }

        static object Make(FieldInfo f, Type t, GameObject owner, string name, int depth, int index)
        {
            if (t == typeof(AnimationCurve)) return new AnimationCurve();
            if (t == typeof(GameObject)) return BlankChild(owner, name);
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (IsGameComponent(t))
                {
                    List<Component> existing = Instances(t);
                    if (index < existing.Count) return existing[index];
                    Type ct = Concrete(t);
                    if (ct == null) return null;
                    GameObject child = BlankChild(owner, name);
                    Component c = child.AddComponent(ct);
                    if (depth < MaxDepth) queue.Enqueue(new Work { target = c, owner = child, depth = depth + 1 });
                    return c;
                }
                GameObject blank = BlankChild(owner, name);
                if (typeof(Transform).IsAssignableFrom(t)) return blank.transform;
                Type concrete = Concrete(t);
                return concrete == null ? null : blank.AddComponent(concrete);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t) || t == typeof(TextAsset)) return null;
            if (typeof(Object).IsAssignableFrom(t))
            {
                Type ct = Concrete(t);
                if (ct == null) return null;
                try
                {
                    Object o = (Object)Activator.CreateInstance(ct, true);
                    o.name = name;
                    return o;
                }
                catch (Exception) { return null; }
            }
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string)) return null;
            if ((t.IsArray || IsList(t)) && depth < MaxDepth) return MakeCollection(f, t, owner, depth + 1);
            if (t.IsClass && !t.IsAbstract && Cloner.IsUnitySerializable(t) && depth < MaxDepth && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object o = Activator.CreateInstance(t, true);
                queue.Enqueue(new Work { target = o, owner = owner, depth = depth + 1 });
                return o;
            }
            return null;
        }

        static List<Component> Instances(Type t)
        {
            List<Component> list = new List<Component>();
            foreach (GameObject g in World.AllGameObjects())
            {
                if (!Scenes.InScene(g, scene)) continue;
                foreach (Component c in g.components)
                {
                    if (!c.destroyed && t.IsInstanceOfType(c)) list.Add(c);
                }
            }
            return list;
        }

        static readonly Dictionary<Type, Type> concreteCache = new Dictionary<Type, Type>();

        static Type Concrete(Type t)
        {
            if (!t.IsAbstract && !t.IsInterface) return t;
            if (concreteCache.TryGetValue(t, out Type c)) return c;
            IEnumerable<Type> candidates = SafeTypes(t.Assembly);
            if (t.Assembly != engine) candidates = candidates.Concat(SafeTypes(engine));
            c = candidates.Where(x => !x.IsAbstract && !x.IsInterface && t.IsAssignableFrom(x) && !x.IsGenericTypeDefinition)
                .OrderBy(x => x.FullName, StringComparer.Ordinal).FirstOrDefault();
            concreteCache[t] = c;
            return c;
        }

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); }
        }
    }
}
