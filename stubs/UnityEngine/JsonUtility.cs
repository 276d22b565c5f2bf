// Stand-in for the Unity engine's JsonUtility (headless, on Newtonsoft.Json); not the real engine.
// Unity's rules: public and [SerializeField] instance fields only (no properties), nested objects only when their
// class is [Serializable], no dictionaries, no engine object references; null strings are written as "".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        sealed class UnityFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                List<Type> chain = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(MonoBehaviour)
                    && t != typeof(ScriptableObject) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) chain.Add(t);
                chain.Reverse();
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsNotSerialized) continue;
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        if (!Supported(f.FieldType)) continue;
                        members.Add(f);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                Type t = p.PropertyType;
                if (t == typeof(string) || t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsClass && Supported(t))
                {
                    p.ValueProvider = new DefaultingProvider(p.ValueProvider, t);
                }
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
                {
                    c.DefaultCreator = () => Activator.CreateInstance(objectType, true) ?? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
                }
                return c;
            }

            static bool Supported(Type t)
            {
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
                if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
                if (t.IsArray) return t.GetArrayRank() == 1 && Supported(t.GetElementType());
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Supported(t.GetGenericArguments()[0]);
                if (t.IsGenericType || t.IsInterface || t.IsAbstract) return false;
                return t.GetCustomAttribute<SerializableAttribute>() != null && t.Assembly != typeof(object).Assembly;
            }
        }

        /// <summary>Writes null strings as "", null arrays/lists as [], null nested objects as default ones (Unity does).</summary>
        sealed class DefaultingProvider : IValueProvider
        {
            readonly IValueProvider inner;
            readonly Type type;
            public DefaultingProvider(IValueProvider inner, Type type) { this.inner = inner; this.type = type; }

            public object GetValue(object target)
            {
                object v = inner.GetValue(target);
                if (v != null) return v;
                if (type == typeof(string)) return "";
                if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
                try { return Activator.CreateInstance(type, true); }
                catch (Exception) { return null; }
            }

            public void SetValue(object target, object value) { inner.SetValue(target, value); }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            NullValueHandling = NullValueHandling.Ignore,
            // like Unity, a value of the wrong kind leaves the field as it was; malformed JSON still throws
            Error = (sender, e) => { if (!(e.ErrorContext.Error is JsonReaderException) && e.CurrentObject != null) e.ErrorContext.Handled = true; },
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MaxDepth = 64,
            FloatFormatHandling = FloatFormatHandling.DefaultValue
        };

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            StringWriterWithIndent sw = new StringWriterWithIndent();
            using (JsonTextWriter w = new JsonTextWriter(sw))
            {
                w.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
                w.Indentation = 4;
                JsonSerializer.Create(settings).Serialize(w, obj);
            }
            return sw.ToString();
        }

        sealed class StringWriterWithIndent : System.IO.StringWriter
        {
            public StringWriterWithIndent() : base(System.Globalization.CultureInfo.InvariantCulture) { NewLine = "\n"; }
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            // ScriptableObject types are created and filled here; Unity's FromJson rejects every
            // UnityEngine.Object type, ScriptableObject included, and needs FromJsonOverwrite on
            // an existing instance instead.
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                FromJsonOverwrite(json, so);
                return so;
            }
            return JsonConvert.DeserializeObject(json, type, settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }
    }
}
