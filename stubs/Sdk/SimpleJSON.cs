// Stand-in for the SimpleJSON library (JSON.Parse / JSONNode), on Newtonsoft.Json.Linq; not the real library.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrEmpty(aJSON)) return null;
            using (JsonTextReader reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None })
            {
                return new JSONNode(JToken.ReadFrom(reader));
            }
        }
    }

    /// <summary>
    /// A node of parsed JSON. A missing key or index gives a node that compares equal to null, reads as
    /// null text, 0 and false, and has Count 0.
    /// </summary>
    public class JSONNode : IEnumerable
    {
        readonly JToken token;

        internal JSONNode(JToken token) { this.token = token; }

        bool IsNull { get { return token == null || token.Type == JTokenType.Null; } }

        public JSONNode this[string aKey]
        {
            get
            {
                JObject o = token as JObject;
                return new JSONNode(o == null || aKey == null ? null : o[aKey]);
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                JArray a = token as JArray;
                if (a != null) return new JSONNode(aIndex >= 0 && aIndex < a.Count ? a[aIndex] : null);
                JObject o = token as JObject;
                if (o != null && aIndex >= 0 && aIndex < o.Count)
                {
                    int i = 0;
                    foreach (JProperty p in o.Properties()) { if (i++ == aIndex) return new JSONNode(p.Value); }
                }
                return new JSONNode(null);
            }
        }

        public int Count
        {
            get
            {
                JContainer c = token as JContainer;
                return c == null ? 0 : c.Count;
            }
        }

        public string Value
        {
            get
            {
                if (token == null) return "";
                if (token.Type == JTokenType.Null) return "null";
                if (token.Type == JTokenType.String) return (string)token;
                if (token.Type == JTokenType.Boolean) return (bool)token ? "true" : "false";
                JValue v = token as JValue;
                if (v != null) return Convert.ToString(v.Value, CultureInfo.InvariantCulture);
                // An object or array reads here as its compact JSON text, so AsBool gives true for
                // it; in SimpleJSON the Value of an object or array is empty text.
                return token.ToString(Formatting.None);
            }
        }

        public double AsDouble
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
        }

        public float AsFloat { get { return (float)AsDouble; } }

        public int AsInt { get { return (int)AsDouble; } }

        public long AsLong
        {
            get
            {
                long v;
                return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (long)AsDouble;
            }
        }

        public bool AsBool
        {
            get
            {
                bool v;
                return bool.TryParse(Value, out v) ? v : (!IsNull && !string.IsNullOrEmpty(Value));
            }
        }

        public IEnumerator GetEnumerator()
        {
            JArray a = token as JArray;
            if (a != null) { foreach (JToken t in a) yield return new JSONNode(t); yield break; }
            JObject o = token as JObject;
            if (o != null) { foreach (JProperty p in o.Properties()) yield return new JSONNode(p.Value); }
        }

        public override string ToString() { return token == null ? "" : token.ToString(Formatting.None); }

        public static implicit operator string(JSONNode d) { return ReferenceEquals(d, null) || d.IsNull ? null : d.Value; }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.IsNull;
            if (b == null) return aNull;
            JSONNode nb = b as JSONNode;
            if (nb != null)
            {
                if (aNull || nb.IsNull) return aNull && nb.IsNull;
                // Distinct nodes with the same JSON content compare equal here by deep value; in
                // SimpleJSON, == and Equals on two objects or arrays compare references.
                return JToken.DeepEquals(a.token, nb.token);
            }
            return !aNull && Equals(a.Value, b as string);
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        public override bool Equals(object obj) { return this == obj; }

        public override int GetHashCode() { return token == null ? 0 : token.ToString().GetHashCode(); }
    }
}
