// Headless runtime (stand-in for the Unity engine's Object.Instantiate; not the real engine): copies an object
// hierarchy with its components and their serialized field values, remapping references that point inside the
// copied hierarchy to the copies. Game types: public and [SerializeField] fields (Unity's rules). Stand-in types
// (this assembly): every instance field except delegates, readonly and [NonSerialized] ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace Headless
{
    internal static class Cloner
    {
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (ReferenceEquals(srcRoot, null))
            {
                Object copy = (Object)CreateInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject dst;
            World.suspend++;
            try
            {
                dst = CloneTree(srcRoot, map);
                dst.name = srcRoot.name + "(Clone)";
                foreach (var kv in map.ToArray())
                {
                    if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map, 0);
                }
                Transform t = dst.transform;
                if (parent != null)
                {
                    t.parentTr = parent;
                    parent.children.Add(t);
                }
                if (pos.HasValue)
                {
                    t.position = pos.Value;
                    t.rotation = rot ?? Quaternion.identity;
                }
                else if (parent == null || worldSpace)
                {
                    t.position = srcRoot.transform.position;
                    t.eulerAngles = srcRoot.transform.eulerAngles;
                }
            }
            finally
            {
                World.suspend--;
            }
            if (World.suspend == 0 && dst.activeInHierarchy) World.AwakeAndEnable(dst.SelfAndDescendants(false));
            return map.TryGetValue(original, out Object result) ? result : dst;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name);
            map[src] = dst;
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelfFlag = src.activeSelfFlag;
            dst.transform.CopyPlacementFrom(src.transform);
            if (src.transform is RectTransform sr && dst.transform is RectTransform dr) dr.CopyRectFrom(sr);
            map[src.transform] = dst.transform;
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = World.CreateComponent(dst, c.GetType());
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentTr = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(ScriptableObject);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && !IsCoreType(t); t = t.BaseType)
            {
                bool stub = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!stub)
                    {
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        if (!IsUnitySerializable(f.FieldType)) continue;
                    }
                    yield return f;
                }
            }
        }

        /// <summary>Unity's rule of thumb for what a field of this type can hold in a scene.</summary>
        internal static bool IsUnitySerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsUnitySerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsUnitySerializable(t.GetGenericArguments()[0]);
            if (t.IsInterface || t.IsAbstract && !typeof(Object).IsAssignableFrom(t)) return false;
            if (t.IsGenericType && !typeof(UnityEventBase).IsAssignableFrom(t)) return false;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsSerializable || t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        static object CreateInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CloneValue(f.GetValue(src), map, depth + 1));
            }
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Type) return v;
            if (depth > 10) return v;
            if (v is Array arr)
            {
                Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CloneValue(arr.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(CloneValue(e, map, depth + 1));
                return nl;
            }
            // A UnityEvent value becomes a new, empty event of the same type, so listeners stored
            // in the original do not reach the copy. Unity's Instantiate copies the persistent
            // listeners along with the rest of the serialized data.
            if (v is UnityEventBase) return CreateInstance(t);
            if (t.IsGenericType || t.Assembly == typeof(object).Assembly) return v;
            if (t.IsSerializable || t.GetCustomAttribute<SerializableAttribute>() != null)
            {
                object copy = CreateInstance(t);
                CopyFields(v, copy, map, depth);
                return copy;
            }
            return v;
        }
    }
}
