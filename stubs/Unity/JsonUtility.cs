// Stands in for UnityEngine.JsonUtility and the engine's field serialization (also used by Instantiate to copy fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

#pragma warning disable SYSLIB0050 // [Serializable] / [NonSerialized] are what the engine reads

namespace UnityEngine
{
    /// <summary>
    /// Public and [SerializeField] fields; enums as numbers; nested [Serializable] classes, lists and arrays.
    /// Stand-in additions: a JSON object in a ScriptableObject field builds a new instance in place; a "$type"
    /// member names the class where the declared type is abstract; a string in a Sprite or AudioClip field
    /// makes a blank placeholder of that name, in any other engine-object field it is a Resources path.
    /// </summary>
    public static class JsonUtility
    {
        static readonly Dictionary<(Type, string), Object> placeholders = new Dictionary<(Type, string), Object>();
        static readonly JsonDocumentOptions options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            using var doc = JsonDocument.Parse(json, options);
            return ReadObject(doc.RootElement, type);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using var doc = JsonDocument.Parse(json, options);
            Fill(doc.RootElement, objectToOverwrite);
        }

        public static string ToJson(object obj)
        {
            if (obj == null)
                return "";
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(writer, obj, obj.GetType(), 0);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        internal static void ClearPlaceholders() => placeholders.Clear();

        #region Reading

        static object ReadObject(JsonElement e, Type declared)
        {
            if (e.ValueKind != JsonValueKind.Object)
                throw new ArgumentException("JSON must represent an object type (" + declared.Name + ").");
            var target = FieldSerializer.Create(ResolveType(e, declared));
            Fill(e, target);
            return target;
        }

        static void Fill(JsonElement e, object target)
        {
            if (e.ValueKind != JsonValueKind.Object)
                throw new ArgumentException("JSON must represent an object type.");
            foreach (var field in FieldSerializer.Fields(target.GetType()))
                if (e.TryGetProperty(FieldSerializer.JsonName(field), out var value))
                    field.SetValue(target, ReadValue(value, field.FieldType));
        }

        static object ReadValue(JsonElement v, Type t)
        {
            if (v.ValueKind == JsonValueKind.Null)
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string))
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool))
                return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (t.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (t.IsPrimitive)
            {
                if (v.ValueKind == JsonValueKind.String)
                    return Convert.ChangeType(v.GetString(), t, CultureInfo.InvariantCulture);
                if (t == typeof(float) || t == typeof(double))
                    return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
                return Convert.ChangeType(v.TryGetInt64(out var l) ? l : (long)v.GetDouble(), t, CultureInfo.InvariantCulture);
            }
            if (typeof(Object).IsAssignableFrom(t))
                return ReadAsset(v, t);
            var element = FieldSerializer.ElementType(t);
            if (element != null)
            {
                var items = v.EnumerateArray().Select(i => ReadValue(i, element)).ToList();
                if (t.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                        array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in items)
                    list.Add(item);
                return list;
            }
            return ReadObject(v, t);
        }

        static Object ReadAsset(JsonElement v, Type t)
        {
            if (v.ValueKind == JsonValueKind.Object && typeof(ScriptableObject).IsAssignableFrom(t))
                return (Object)ReadObject(v, t);
            if (v.ValueKind != JsonValueKind.String || v.GetString().Length == 0)
                return null;
            var name = v.GetString();
            if (t == typeof(Sprite) || t == typeof(AudioClip))
            {
                // Placeholders are cached by type and name, so every read of the same name gets
                // the same instance until ClearPlaceholders empties the cache.
                if (!placeholders.TryGetValue((t, name), out var blank))
                    placeholders[(t, name)] = blank = t == typeof(Sprite) ? new Sprite(name) : new AudioClip(name, 1f);
                return blank;
            }
            var asset = Engine.LoadResource(name, t);
            // A name that loads nothing is reported on standard error and leaves the field null.
            if (asset == null)
                Console.Error.WriteLine("JsonUtility: no resource '" + name + "' of type " + t.Name + ".");
            return asset;
        }

        /// <summary>The class named by a "$type" member (searched in every loaded assembly), else the declared one.</summary>
        static Type ResolveType(JsonElement e, Type declared)
        {
            if (e.TryGetProperty("$type", out var name) && name.ValueKind == JsonValueKind.String)
            {
                var type = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType(name.GetString(), false)).FirstOrDefault(x => x != null);
                if (type == null || !declared.IsAssignableFrom(type))
                    throw new ArgumentException("JSON \"$type\" '" + name.GetString() + "' is not a " + declared.FullName + ".");
                return type;
            }
            if (declared.IsAbstract || declared.IsInterface)
                throw new ArgumentException("JSON for the abstract type " + declared.FullName + " needs a \"$type\" member.");
            return declared;
        }

        #endregion

        #region Writing

        static void WriteObject(Utf8JsonWriter w, object o, Type declared, int depth)
        {
            w.WriteStartObject();
            if (o.GetType() != declared)
                w.WriteString("$type", o.GetType().FullName);
            foreach (var field in FieldSerializer.Fields(o.GetType()))
            {
                var value = field.GetValue(o);
                if (!FieldSerializer.Carries(field.FieldType, value))
                    continue;
                w.WritePropertyName(FieldSerializer.JsonName(field));
                WriteValue(w, value, field.FieldType, depth + 1);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (v is Object uo && uo == null)
                v = null;
            switch (v)
            {
                case null when t == typeof(string):
                    w.WriteStringValue("");
                    break;
                // A null field of a plain [Serializable] class is written as JSON null here. Unity
                // has no null for custom serializable classes and writes a default instance
                // instead.
                case null:
                    w.WriteNullValue();
                    break;
                case string s:
                    w.WriteStringValue(s);
                    break;
                case bool b:
                    w.WriteBooleanValue(b);
                    break;
                case float f:
                    w.WriteNumberValue(f);
                    break;
                case Enum _:
                case IConvertible _ when v.GetType().IsPrimitive:
                    w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
                    break;
                // Unity's JsonUtility writes every engine-object reference as an object holding
                // its instance ID. This stub writes a ScriptableObject inline as a nested object
                // (up to depth 10), and any other engine object as its Resources path or, failing
                // that, its name. These are the forms ReadAsset reads back.
                case ScriptableObject so when depth <= 10:
                    WriteObject(w, so, t, depth);
                    break;
                case Object asset:
                    w.WriteStringValue(Engine.ResourcePathOf(asset) ?? asset.name);
                    break;
                case IList list:
                    var element = FieldSerializer.ElementType(t) ?? typeof(object);
                    w.WriteStartArray();
                    foreach (var item in list)
                        WriteValue(w, item, element, depth + 1);
                    w.WriteEndArray();
                    break;
                default:
                    if (depth > 10)
                        w.WriteNullValue();
                    else
                        WriteObject(w, v, t, depth);
                    break;
            }
        }

        #endregion
    }

    /// <summary>Which fields the engine serializes, and the by-value copy Instantiate makes of them.</summary>
    internal static class FieldSerializer
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Public and [SerializeField] instance fields of serializable types, base class first.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out var found))
                return found;
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                chain.Insert(0, t);
            return fields[type] = chain
                .SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0
                    && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                .ToArray();
        }

        internal static string JsonName(FieldInfo f) => f.GetCustomAttribute<SerializedNameAttribute>()?.Name ?? f.Name;

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            var element = ElementType(t);
            if (element != null)
                return ElementType(element) == null && Serializable(element);
            if (t.IsArray || t.IsPointer || typeof(Delegate).IsAssignableFrom(t) || (t.Namespace ?? "").StartsWith("System"))
                return false;
            if (t.IsValueType)
                return t.IsSerializable || t.Namespace == "UnityEngine";
            return t.IsSerializable || t.IsAbstract || t.IsInterface;
        }

        /// <summary>The element type of a T[] or List&lt;T&gt;, else null.</summary>
        internal static Type ElementType(Type t)
        {
            if (t.IsArray)
                return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        /// <summary>An abstract or interface field is carried only when it holds a [Serializable] plain object.</summary>
        internal static bool Carries(Type declared, object value) =>
            !(declared.IsAbstract || declared.IsInterface) || typeof(Object).IsAssignableFrom(declared)
            || value == null || (!(value is Object) && value.GetType().IsSerializable);

        internal static object Create(Type type)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type))
                return ScriptableObject.CreateInstance(type);
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>
        /// Copies serialized fields as the engine does on Instantiate: values and [Serializable] objects by value,
        /// lists and arrays into new containers, engine objects remapped through <paramref name="map"/> (else shared).
        /// </summary>
        internal static void CopyFields(object source, object target, Dictionary<object, object> map, int depth = 0)
        {
            foreach (var field in Fields(source.GetType()))
            {
                var value = field.GetValue(source);
                if (Carries(field.FieldType, value))
                    field.SetValue(target, CopyValue(value, map, depth));
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            switch (value)
            {
                // A null field of a plain class stays null in the copy, while Unity's Instantiate
                // gives such a field a new default instance.
                case null:
                case string _:
                    return value;
                case Object o:
                    return map.TryGetValue(o, out var clone) ? clone : o;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum)
                return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                return copy;
            }
            if (ElementType(type) != null)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                    copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (depth >= 10)
                return type.IsValueType ? value : null;
            var target = Create(type);
            CopyFields(value, target, map, depth + 1);
            return target;
        }
    }
}
