// Stand-in for Unity's Object.Instantiate copying (UnityEngine); see README.
// Copies a hierarchy and each component's serialized fields (public or [SerializeField], not static, readonly or
// [NonSerialized], base-class fields included). References to objects inside the copied hierarchy point at the
// copies; arrays and List<T> are copied element-wise with the same remapping; [Serializable] class values are
// cloned; delegates and other types Unity does not serialize keep what the copy's constructor gave them.
// Components of the engine itself (Transform, colliders, renderers, ...) have all their fields copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // IsNotSerialized / TypeAttributes.Serializable: Unity's serialization rules

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        /// <summary>
        /// Array, list and class values nested more than seven levels below a component field are
        /// not copied here, unlike Unity, whose serializer goes 10 levels deep.
        /// </summary>
        private const int MaxDepth = 7;
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> s_ValueFieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNativeNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp != null)
            {
                go = comp.m_GameObject;
            }
            if (go == null)
            {
                return CloneAsset(original);
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyHierarchy(go.m_Transform, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
            }
            copy.name = go.name + "(Clone)";

            Transform t = copy.m_Transform;
            MarkInScene(t);
            t.SetParentRaw(null);
            if (setPose)
            {
                t.position = position;
                t.rotation = rotation;
            }
            EngineHost.RefreshTree(copy);
            return map[original];
        }

        private static void MarkInScene(Transform t)
        {
            t.m_GameObject.m_InScene = true;
            for (int i = 0; i < t.m_Children.Count; i++)
            {
                MarkInScene(t.m_Children[i]);
            }
        }

        /// <summary>
        /// Assets are copied memberwise here, so every field is copied whether serialized or not,
        /// and reference fields such as lists are shared with the original; Unity instead builds
        /// the copy from the original's serialized data.
        /// </summary>
        private static Object CloneAsset(Object original)
        {
            Object copy = (Object)CloneMemberwise(original);
            copy.AssignNewInstanceID();
            copy.m_Destroyed = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private static object CloneMemberwise(object o)
        {
            return s_MemberwiseClone.Invoke(o, null);
        }

        /// <summary>Builds the copy off-scene (no messages yet) and records original -> copy for every object.</summary>
        private static GameObject CopyHierarchy(Transform src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject srcGo = src.m_GameObject;
            GameObject dst = new GameObject(srcGo.name, false);
            dst.tag = srcGo.tag;
            dst.layer = srcGo.layer;
            dst.m_ActiveSelf = srcGo.m_ActiveSelf;
            Transform dt = dst.m_Transform;
            dt.m_LocalPosition = src.m_LocalPosition;
            dt.m_LocalRotation = src.m_LocalRotation;
            dt.m_LocalScale = src.m_LocalScale;
            map[srcGo] = dst;
            map[src] = dt;
            foreach (Component c in srcGo.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                EngineHost.Attach(dst, nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in src.m_Children)
            {
                GameObject cc = CopyHierarchy(child, map, pairs);
                cc.m_Transform.m_Parent = dt;
                dt.m_Children.Add(cc.m_Transform);
            }
            return dst;
        }

        private static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        private static FieldInfo[] FieldsToCopy(Type type)
        {
            FieldInfo[] result;
            if (s_FieldCache.TryGetValue(type, out result))
            {
                return result;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.IsLiteral)
                    {
                        continue;
                    }
                    if (engine)
                    {
                        list.Add(f);
                    }
                    else if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            result = list.ToArray();
            s_FieldCache[type] = result;
            return result;
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsInterface || t.IsAbstract && !t.IsArray)
            {
                return false;
            }
            if (t.IsArray)
            {
                Type e = t.GetElementType();
                return t.GetArrayRank() == 1 && !e.IsArray && !IsList(e) && IsSerializableType(e);
            }
            if (IsList(t))
            {
                Type e = t.GetGenericArguments()[0];
                return !e.IsArray && !IsList(e) && IsSerializableType(e);
            }
            if (t.IsGenericType)
            {
                return false;
            }
            if (t.Assembly == typeof(object).Assembly)
            {
                return false;
            }
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Behaviour sb = src as Behaviour;
            if (sb != null)
            {
                ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            }
            foreach (FieldInfo f in FieldsToCopy(src.GetType()))
            {
                bool engine = IsEngineType(f.DeclaringType);
                object value = f.GetValue(src);
                object copied;
                if (engine)
                {
                    copied = CopyEngineValue(value, map);
                }
                else if (!TryCopyValue(value, f.FieldType, map, 0, out copied))
                {
                    continue;
                }
                f.SetValue(dst, copied);
            }
        }

        private static object CopyEngineValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array arr = value as Array;
            if (arr != null)
            {
                Array na = (Array)arr.Clone();
                for (int i = 0; i < na.Length; i++)
                {
                    na.SetValue(CopyEngineValue(na.GetValue(i), map), i);
                }
                return na;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList nl = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in list)
                {
                    nl.Add(CopyEngineValue(e, map));
                }
                return nl;
            }
            return value;
        }

        /// <summary>The value a serialized field of type t holds in the copy, as Unity's serialization gives it.</summary>
        private static bool TryCopyValue(object value, Type t, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = null;
            if (t.IsPrimitive || t.IsEnum)
            {
                result = value;
                return true;
            }
            if (t == typeof(string))
            {
                result = value ?? "";
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                Object o = value as Object;
                Object mapped;
                result = o != null && map.TryGetValue(o, out mapped) ? mapped : value;
                return true;
            }
            if (depth > MaxDepth)
            {
                return false;
            }
            if (t.IsArray)
            {
                Type e = t.GetElementType();
                Array src = value as Array;
                int n = src != null ? src.Length : 0;
                Array na = Array.CreateInstance(e, n);
                for (int i = 0; i < n; i++)
                {
                    object ev;
                    if (TryCopyValue(src.GetValue(i), e, map, depth + 1, out ev))
                    {
                        na.SetValue(ev, i);
                    }
                }
                result = na;
                return true;
            }
            if (IsList(t))
            {
                Type e = t.GetGenericArguments()[0];
                IList nl = (IList)Activator.CreateInstance(t);
                IList src = value as IList;
                if (src != null)
                {
                    foreach (object item in src)
                    {
                        object ev;
                        nl.Add(TryCopyValue(item, e, map, depth + 1, out ev) ? ev : null);
                    }
                }
                result = nl;
                return true;
            }
            if (IsEngineType(t))
            {
                // Unity's own serializable values (Vector3, Color, Quaternion, AnimationCurve, ...).
                result = t.IsValueType ? value : (value != null ? CloneMemberwise(value) : null);
                return true;
            }
            // A [Serializable] class or struct of the game: a new value with its serialized fields copied.
            object copy;
            if (t.IsValueType)
            {
                copy = value ?? Activator.CreateInstance(t);
                copy = CloneMemberwise(copy);
            }
            else
            {
                copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true)
                    : RuntimeHelpers.GetUninitializedObject(t);
            }
            if (value != null)
            {
                foreach (FieldInfo f in SerializedFieldsOf(t))
                {
                    object fv;
                    if (TryCopyValue(f.GetValue(value), f.FieldType, map, depth + 1, out fv))
                    {
                        f.SetValue(copy, fv);
                    }
                }
            }
            result = copy;
            return true;
        }

        internal static FieldInfo[] SerializedFieldsOf(Type type)
        {
            FieldInfo[] result;
            if (s_ValueFieldCache.TryGetValue(type, out result))
            {
                return result;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.IsLiteral)
                    {
                        continue;
                    }
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            result = list.ToArray();
            s_ValueFieldCache[type] = result;
            return result;
        }
    }
}
