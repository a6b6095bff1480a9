// Stand-in for Unity's JsonUtility (UnityEngine); see README.
// ToJson works for real with System.Text.Json: the fields Unity serializes (public or [SerializeField], of serializable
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
            if (obj == null)
            {
                return "";
            }
            JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            // Any object is serialized here, including engine types such as a GameObject or
            // Transform passed directly. Unity throws an ArgumentException for those and accepts
            // only MonoBehaviour and ScriptableObject among UnityEngine.Object types.
            return ObjectToNode(obj, 0).ToJsonString(options);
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
    }
}
