// Stand-in for Unity's JsonUtility (UnityEngine); see README.
// Works for real with System.Text.Json: the fields Unity serializes (public or [SerializeField], of serializable
// types; see ObjectCloner.IsSerializableType), enums as numbers, Unity structs as objects of their fields,
// UnityEngine.Object references as {"instanceID": id}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private const int MaxDepth = 10;

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            JsonNode node = ObjectToNode(obj, 0);
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                WriteIndented = prettyPrint,
                IndentSize = 4,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            return node.ToJsonString(options);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            object result = NewInstance(type);
            Populate(JsonNode.Parse(json) as JsonObject, result, type);
            return result;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null)
            {
                return;
            }
            Populate(JsonNode.Parse(json) as JsonObject, objectToOverwrite, objectToOverwrite.GetType());
        }

        private static object NewInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        private static JsonObject ObjectToNode(object obj, int depth)
        {
            JsonObject o = new JsonObject();
            foreach (FieldInfo f in ObjectCloner.SerializedFieldsOf(obj.GetType()))
            {
                o[f.Name] = ValueToNode(f.GetValue(obj), f.FieldType, depth + 1);
            }
            return o;
        }

        private static JsonNode ValueToNode(object value, Type type, int depth)
        {
            if (type == typeof(string))
            {
                return JsonValue.Create((string)value ?? "");
            }
            if (type.IsEnum)
            {
                return JsonValue.Create(Convert.ToInt64(value));
            }
            if (type == typeof(bool)) { return JsonValue.Create((bool)value); }
            if (type == typeof(int)) { return JsonValue.Create((int)value); }
            if (type == typeof(long)) { return JsonValue.Create((long)value); }
            if (type == typeof(float)) { return JsonValue.Create((float)value); }
            if (type == typeof(double)) { return JsonValue.Create((double)value); }
            if (type.IsPrimitive)
            {
                return JsonValue.Create(Convert.ToDouble(value));
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                JsonObject r = new JsonObject();
                Object o = value as Object;
                r["instanceID"] = Object.IsNativeNull(o) ? 0 : o.GetInstanceID();
                return r;
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                JsonArray a = new JsonArray();
                IEnumerable items = value as IEnumerable;
                if (items != null && depth < MaxDepth)
                {
                    foreach (object item in items)
                    {
                        a.Add(ValueToNode(item, element, depth + 1));
                    }
                }
                return a;
            }
            if (depth >= MaxDepth)
            {
                return new JsonObject();
            }
            return ObjectToNode(value ?? NewInstance(type), depth);
        }

        private static void Populate(JsonObject json, object target, Type type)
        {
            if (json == null)
            {
                return;
            }
            foreach (FieldInfo f in ObjectCloner.SerializedFieldsOf(type))
            {
                JsonNode node;
                if (!json.TryGetPropertyValue(f.Name, out node))
                {
                    continue;
                }
                if (typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    continue;
                }
                f.SetValue(target, NodeToValue(node, f.FieldType));
            }
        }

        private static object NodeToValue(JsonNode node, Type type)
        {
            if (node == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string))
            {
                JsonValue v = node as JsonValue;
                return v != null && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : node.ToJsonString();
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, node.GetValue<long>());
            }
            if (type == typeof(bool))
            {
                return node.GetValue<bool>();
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(node.GetValue<double>(), type, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                JsonArray a = node as JsonArray;
                if (a != null)
                {
                    foreach (JsonNode item in a)
                    {
                        list.Add(NodeToValue(item, element));
                    }
                }
                if (type.IsArray)
                {
                    Array arr = Array.CreateInstance(element, list.Count);
                    list.CopyTo(arr, 0);
                    return arr;
                }
                return list;
            }
            object result = NewInstance(type);
            Populate(node as JsonObject, result, type);
            return result;
        }
    }
}
