// Stand-in for the engine's JsonUtility: Unity's serializer rules over JSON text. Fields that are public or
// [SerializeField] (not static, readonly or [NonSerialized]) of a serializable type are written, base class
// first: numbers, bool, string, enums (as numbers), [Serializable] classes and structs, engine structs,
// arrays and List<T> of those. Anything else (DateTime, dictionaries, properties) is skipped. Null strings,
// arrays and classes are written empty, as the serializer sees them. Reading keeps fields the text lacks.
// A ScriptableObject asset in a bundle (a .asset file) is its fields as JSON, its class named by
// "m_Script"; a reference to another asset of the bundle is written {"name": "<asset name>"}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Converts objects to and from JSON by reflecting over the fields that Fields picks, base
    /// class first, and that Serializable accepts. ToJson builds compact text through WriteObject
    /// and WriteValue, and for pretty printing it parses that text again and writes it back
    /// indented. FromJson and ReadAsset parse the text and fill a new instance through Populate and
    /// TryRead, which leave a field as it was when its value is missing or of the wrong kind.
    /// ISerializationCallbackReceiver objects get OnBeforeSerialize before they are written and
    /// OnAfterDeserialize after they are filled. ReadAsset puts its resolver in the thread-static
    /// s_References for the length of the read and then restores the previous one, so objects
    /// written as {"name": ...} are looked up only during that call. Nested objects deeper than
    /// MaxDepth are written as {} and are not read.
    /// </summary>
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var sb = new StringBuilder();
            WriteObject(sb, obj, 0);
            if (!prettyPrint) return sb.ToString();
            using JsonDocument doc = JsonDocument.Parse(sb.ToString());
            // The indented output uses the two-space indentation of System.Text.Json, unlike
            // Unity, which indents by four spaces.
            return JsonSerializer.Serialize(doc.RootElement, new JsonSerializerOptions { WriteIndented = true });
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (type.IsPrimitive || type == typeof(string) || type.IsArray || type.IsAbstract || typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                object o = Create(type);
                Populate(o, doc.RootElement, 0);
                return o;
            }
        }

        [ThreadStatic] static Func<string, Type, Object> s_References;

        /// <summary>A ScriptableObject read from an asset's JSON, of the class "m_Script" names or else of the type asked for.</summary>
        internal static ScriptableObject ReadAsset(string json, Type type, Func<string, Type, Object> references)
        {
            using JsonDocument doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Object) return null;
            if (doc.RootElement.TryGetProperty("m_Script", out JsonElement script) && script.ValueKind == JsonValueKind.String)
                type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script.GetString())).FirstOrDefault(t => t != null);
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            ScriptableObject o = ScriptableObject.CreateInstance(type);
            Func<string, Type, Object> outer = s_References;
            s_References = references;
            try { Populate(o, doc.RootElement, 0); }
            finally { s_References = outer; }
            return o;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, true))
                        yield return f;
        }

        static bool Serializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            if (allowCollection && t.IsArray && t.GetArrayRank() == 1) return Serializable(t.GetElementType(), false);
            if (allowCollection && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], false);
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && t.Namespace != "System"
                || (t.IsValueType && t.Assembly == typeof(Object).Assembly);
        }

        static object Create(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return t.IsValueType ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
            return Activator.CreateInstance(t, true);
        }

        // ---- writing ----
        static void WriteObject(StringBuilder sb, object o, int depth)
        {
            (o as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            sb.Append('{');
            bool first = true;
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, f.Name);
                sb.Append(':');
                WriteValue(sb, f.FieldType, f.GetValue(o), depth + 1);
            }
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, Type t, object v, int depth)
        {
            if (t == typeof(string)) WriteString(sb, (string)v ?? "");
            else if (t == typeof(bool)) sb.Append((bool)v ? "true" : "false");
            else if (t == typeof(float)) sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture));
            else if (t == typeof(double)) sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture));
            else if (t == typeof(char)) sb.Append((int)(char)v);
            else if (t.IsEnum) sb.Append(Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture));
            else if (t.IsPrimitive) sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
            else if (typeof(Object).IsAssignableFrom(t)) sb.Append("{\"instanceID\":").Append(v is Object u && u ? u.GetInstanceID() : 0).Append('}');
            else if (t.IsArray || t.IsGenericType)
            {
                Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                sb.Append('[');
                int i = 0;
                if (v != null) foreach (object item in (IEnumerable)v) { if (i++ > 0) sb.Append(','); WriteValue(sb, e, item, depth); }
                sb.Append(']');
            }
            else if (depth > MaxDepth) sb.Append("{}");
            else WriteObject(sb, v ?? Create(t), depth);
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // ---- reading ----
        static void Populate(object o, JsonElement e, int depth)
        {
            foreach (FieldInfo f in Fields(o.GetType()))
                if (e.TryGetProperty(f.Name, out JsonElement v) && TryRead(f.FieldType, v, f.GetValue(o), depth + 1, out object value))
                    f.SetValue(o, value);
            (o as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        static bool TryRead(Type t, JsonElement e, object current, int depth, out object value)
        {
            value = null;
            switch (e.ValueKind)
            {
                case JsonValueKind.String:
                    if (t == typeof(string)) { value = e.GetString(); return true; }
                    return false;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    if (t == typeof(bool)) { value = e.GetBoolean(); return true; }
                    return false;
                case JsonValueKind.Number:
                    if (t == typeof(bool)) { value = e.GetDouble() != 0; return true; }
                    if (t.IsEnum) { value = Enum.ToObject(t, (long)e.GetDouble()); return true; }
                    if (t == typeof(char)) { value = (char)e.GetInt32(); return true; }
                    if (!t.IsPrimitive) return false;
                    value = e.TryGetInt64(out long l) ? Convert.ChangeType(l, t, CultureInfo.InvariantCulture)
                        : Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
                    return true;
                case JsonValueKind.Array:
                    if (!t.IsArray && !t.IsGenericType) return false;
                    Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    var items = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        items.Add(TryRead(et, item, null, depth, out object iv) ? iv : (et.IsValueType ? Activator.CreateInstance(et) : null));
                    if (t.IsArray)
                    {
                        Array arr = Array.CreateInstance(et, items.Count);
                        for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                        value = arr;
                    }
                    else
                    {
                        var list = (IList)Activator.CreateInstance(t);
                        foreach (object item in items) list.Add(item);
                        value = list;
                    }
                    return true;
                case JsonValueKind.Object:
                    if (typeof(Object).IsAssignableFrom(t) && s_References != null && e.TryGetProperty("name", out JsonElement name) && name.ValueKind == JsonValueKind.String)
                    {
                        value = s_References(name.GetString(), t);
                        return true;
                    }
                    if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsArray || t.IsGenericType || typeof(Object).IsAssignableFrom(t) || depth > MaxDepth) return false;
                    value = current ?? Create(t);
                    Populate(value, e, depth);
                    return true;
                default:
                    return false;
            }
        }
    }
}
