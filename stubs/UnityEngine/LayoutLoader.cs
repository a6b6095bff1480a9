// Stand-in for Unity's prefab loading (UnityEngine): reads the layout files (*.prefab under Assets/Resources)
// described in DESIGN.md ("Layout files"); see README. Used by Resources.Load.
//
// One object per line; two spaces of indent per level below the root (the first line):
//
//   Name [@x,y,z] [active=false] [tag=T] [rot=x,y,z] [: Comp [member=value ...] Comp2 ...]
//
//   @x,y,z          local position
//   active=false    the object starts inactive (activeSelf false)
//   tag=T           GameObject.tag
//   rot=x,y,z       local Euler angles
//   : Comp ...      components by simple type name (or full name), searched in this engine's assembly first, then
//                   in the other assemblies of the engine's AssemblyLoadContext. "Transform" names the object's
//                   own Transform (to set its members).
//   member=value    after a component: sets that component's field or property (public or not, declared in the
//                   type or a base). Values by the member's type: string (a "quoted string" may hold spaces),
//                   int, float, bool, enum by name, Vector3 x,y,z, Vector2 x,y, Color r,g,b[,a],
//                   Quaternion as Euler x,y,z; arrays and List<T> take elements separated by ';'; a [Serializable]
//                   class takes field:value pairs separated by ','.
//                   A GameObject/Transform/Component member takes an object path from the root ("." is the root,
//                   "Cannon1/Barrel" a descendant), or "path#TypeName" for a given component on it (default: the
//                   member's type); another asset member is loaded with Resources.Load. Values are applied in
//                   file order once the whole hierarchy is built, so references may point forward.
//   # comment       a '#' that starts a token begins a comment (inside a token, as in path#Type, it does not)
//   "Name (1)"      names with spaces are quoted
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Builds a GameObject hierarchy from a text layout, naming scripts by type name and assets by
    /// path. Unity instead loads a prefab from serialized asset data, where scripts and asset
    /// references are identified by GUID and file ID.
    /// </summary>
    internal static class LayoutLoader
    {
        private struct Token
        {
            public string Text;
            public bool Quoted;
        }

        private sealed class Assignment
        {
            public Component Target;
            public string Member;
            public Token Value;
            public int Line;
        }

        private static readonly Dictionary<string, Type> s_TypeCache = new Dictionary<string, Type>();

        internal static GameObject Load(string file)
        {
            string[] lines = File.ReadAllLines(file);
            GameObject root = null;
            List<Transform> stack = new List<Transform>();
            List<Assignment> assignments = new List<Assignment>();
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n];
                int indent = 0;
                while (indent < line.Length && (line[indent] == ' ' || line[indent] == '\t'))
                {
                    indent++;
                }
                List<Token> tokens = Tokenize(line.Substring(indent));
                if (tokens.Count == 0)
                {
                    continue;
                }
                int spaces = 0;
                for (int i = 0; i < indent; i++)
                {
                    spaces += line[i] == '\t' ? 2 : 1;
                }
                int depth = spaces / 2;
                string where = file + ":" + (n + 1);

                // Name, and "Name:" written without a space before the colon.
                Token nameToken = tokens[0];
                int pos = 1;
                bool colonAttached = false;
                if (!nameToken.Quoted && nameToken.Text.Length > 1 && nameToken.Text.EndsWith(":"))
                {
                    nameToken.Text = nameToken.Text.Substring(0, nameToken.Text.Length - 1);
                    colonAttached = true;
                }

                GameObject go;
                if (root == null)
                {
                    if (depth != 0)
                    {
                        Debug.LogWarning(where + ": the first object must not be indented");
                    }
                    go = new GameObject(nameToken.Text, false);
                    root = go;
                    stack.Add(go.transform);
                }
                else
                {
                    if (depth == 0)
                    {
                        Debug.LogWarning(where + ": a layout has one root object; line ignored");
                        continue;
                    }
                    if (depth > stack.Count)
                    {
                        Debug.LogWarning(where + ": indented more than one level below its parent");
                        depth = stack.Count;
                    }
                    go = new GameObject(nameToken.Text, false);
                    go.transform.SetParentRaw(stack[depth - 1]);
                    stack.RemoveRange(depth, stack.Count - depth);
                    stack.Add(go.transform);
                }

                // Object settings up to ':'.
                if (!colonAttached)
                {
                    for (; pos < tokens.Count; pos++)
                    {
                        Token t = tokens[pos];
                        if (!t.Quoted && t.Text == ":")
                        {
                            pos++;
                            break;
                        }
                        ApplyObjectSetting(go, t, where);
                    }
                }

                // Components and their member values.
                Component current = null;
                for (; pos < tokens.Count; pos++)
                {
                    Token t = tokens[pos];
                    int eq = t.Quoted ? -1 : t.Text.IndexOf('=');
                    if (eq < 0)
                    {
                        if (t.Quoted)
                        {
                            int eqQ = t.Text.IndexOf('=');
                            if (eqQ > 0 && current != null)
                            {
                                assignments.Add(new Assignment { Target = current, Member = t.Text.Substring(0, eqQ), Value = new Token { Text = t.Text.Substring(eqQ + 1), Quoted = true }, Line = n + 1 });
                                continue;
                            }
                        }
                        Type type = ResolveType(t.Text, true);
                        // An unknown type name adds no component, and each member value after it
                        // is dropped with a warning until the next known component. Unity instead
                        // keeps a missing script as an empty entry in the object's component list.
                        if (type == null)
                        {
                            Debug.LogWarning(where + ": unknown component type '" + t.Text + "'");
                            current = null;
                            continue;
                        }
                        current = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                    }
                    else
                    {
                        if (current == null)
                        {
                            Debug.LogWarning(where + ": '" + t.Text + "' has no component before it");
                            continue;
                        }
                        assignments.Add(new Assignment { Target = current, Member = t.Text.Substring(0, eq), Value = new Token { Text = t.Text.Substring(eq + 1), Quoted = false }, Line = n + 1 });
                    }
                }
            }

            if (root == null)
            {
                Debug.LogWarning(file + ": empty layout");
                return null;
            }
            foreach (Assignment a in assignments)
            {
                Apply(a, root, file + ":" + a.Line);
            }
            return root;
        }

        /// <summary>Splits a line into tokens; double quotes group (with \" \\ \n escapes); a token starting with # ends the line.</summary>
        private static List<Token> Tokenize(string line)
        {
            List<Token> tokens = new List<Token>();
            int i = 0;
            while (i < line.Length)
            {
                char c = line[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                if (c == '#')
                {
                    break;
                }
                StringBuilder sb = new StringBuilder();
                bool quoted = false;
                while (i < line.Length && !char.IsWhiteSpace(line[i]))
                {
                    if (line[i] == '"')
                    {
                        quoted = true;
                        i++;
                        while (i < line.Length && line[i] != '"')
                        {
                            if (line[i] == '\\' && i + 1 < line.Length)
                            {
                                char e = line[i + 1];
                                sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e);
                                i += 2;
                                continue;
                            }
                            sb.Append(line[i]);
                            i++;
                        }
                        i++;
                        continue;
                    }
                    sb.Append(line[i]);
                    i++;
                }
                tokens.Add(new Token { Text = sb.ToString(), Quoted = quoted });
            }
            return tokens;
        }

        private static void ApplyObjectSetting(GameObject go, Token t, string where)
        {
            string s = t.Text;
            if (s.StartsWith("@"))
            {
                Vector3 v;
                if (TryParseVector(s.Substring(1), out v))
                {
                    go.transform.localPosition = v;
                }
                else
                {
                    Debug.LogWarning(where + ": bad position '" + s + "'");
                }
                return;
            }
            int eq = s.IndexOf('=');
            string key = eq > 0 ? s.Substring(0, eq) : s;
            string value = eq > 0 ? s.Substring(eq + 1) : "";
            Vector3 vec;
            switch (key)
            {
                case "active":
                    go.m_ActiveSelf = value != "false" && value != "0";
                    return;
                case "tag":
                    go.tag = value;
                    return;
                case "rot":
                    if (TryParseVector(value, out vec))
                    {
                        go.transform.localEulerAngles = vec;
                        return;
                    }
                    break;
            }
            Debug.LogWarning(where + ": unknown object setting '" + s + "'");
        }

        private static bool TryParseFloats(string s, out float[] values)
        {
            string[] parts = s.Split(',');
            values = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!float.TryParse(parts[i].Trim().TrimEnd('f'), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool TryParseVector(string s, out Vector3 v)
        {
            v = Vector3.zero;
            float[] f;
            if (!TryParseFloats(s, out f) || f.Length < 2 || f.Length > 3)
            {
                return false;
            }
            v = new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f);
            return true;
        }

        // ---------------------------------------------------------------- member values

        private static void Apply(Assignment a, GameObject root, string where)
        {
            Type type = a.Target.GetType();
            MemberInfo member = FindMember(type, a.Member);
            if (member == null)
            {
                Debug.LogWarning(where + ": " + type.Name + " has no field or property '" + a.Member + "'");
                return;
            }
            Type memberType = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
            object value;
            string error;
            if (!TryConvert(a.Value, memberType, root, out value, out error))
            {
                Debug.LogWarning(where + ": " + type.Name + "." + a.Member + ": " + error);
                return;
            }
            try
            {
                if (member is FieldInfo)
                {
                    ((FieldInfo)member).SetValue(a.Target, value);
                }
                else
                {
                    ((PropertyInfo)member).SetValue(a.Target, value);
                }
            }
            catch (Exception e)
            {
                EngineHost.Report(e);
            }
        }

        /// <summary>
        /// Any instance field that is not readonly or const can be set here, public or not and with
        /// or without [SerializeField], as can any property with a setter, searched from the type
        /// up through its bases. Unity's deserializer fills only serialized fields and never calls
        /// property setters.
        /// </summary>
        private static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null && !f.IsInitOnly && !f.IsLiteral)
                {
                    return f;
                }
                foreach (PropertyInfo p in t.GetProperties(flags))
                {
                    if (p.Name == name && p.GetIndexParameters().Length == 0 && p.GetSetMethod(true) != null)
                    {
                        return p;
                    }
                }
            }
            return null;
        }

        private static bool TryConvert(Token token, Type type, GameObject root, out object value, out string error)
        {
            string s = token.Text;
            value = null;
            error = null;
            CultureInfo inv = CultureInfo.InvariantCulture;
            try
            {
                if (type == typeof(string))
                {
                    value = s;
                    return true;
                }
                if (type == typeof(bool))
                {
                    value = s == "1" || bool.Parse(s);
                    return true;
                }
                if (type.IsEnum)
                {
                    // Enums are read by name, ignoring case, whereas Unity serializes an enum
                    // field as its integer value.
                    value = Enum.Parse(type, s, true);
                    return true;
                }
                if (type == typeof(int)) { value = int.Parse(s, inv); return true; }
                if (type == typeof(float)) { value = float.Parse(s.TrimEnd('f'), NumberStyles.Float, inv); return true; }
                if (type == typeof(double)) { value = double.Parse(s, NumberStyles.Float, inv); return true; }
                if (type == typeof(long)) { value = long.Parse(s, inv); return true; }
                if (type == typeof(short)) { value = short.Parse(s, inv); return true; }
                if (type == typeof(byte)) { value = byte.Parse(s, inv); return true; }
                if (type == typeof(uint)) { value = uint.Parse(s, inv); return true; }
                float[] f;
                if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color) || type == typeof(Quaternion))
                {
                    if (!TryParseFloats(s, out f))
                    {
                        error = "bad numbers '" + s + "'";
                        return false;
                    }
                    if (type == typeof(Vector2) && f.Length == 2)
                    {
                        value = new Vector2(f[0], f[1]);
                        return true;
                    }
                    if (type == typeof(Vector3) && (f.Length == 2 || f.Length == 3))
                    {
                        value = new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f);
                        return true;
                    }
                    if (type == typeof(Quaternion) && f.Length == 3)
                    {
                        // Rotations are written as Euler angles here, whereas Unity serializes a
                        // Quaternion as its four components x, y, z and w.
                        value = Quaternion.Euler(f[0], f[1], f[2]);
                        return true;
                    }
                    if (type == typeof(Color) && (f.Length == 3 || f.Length == 4))
                    {
                        value = new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
                        return true;
                    }
                    error = "wrong number of values in '" + s + "'";
                    return false;
                }
                if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    string[] parts = s.Length == 0 ? new string[0] : s.Split(';');
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    foreach (string part in parts)
                    {
                        object item;
                        if (!TryConvert(new Token { Text = part, Quoted = token.Quoted }, element, root, out item, out error))
                        {
                            return false;
                        }
                        list.Add(item);
                    }
                    if (type.IsArray)
                    {
                        Array arr = Array.CreateInstance(element, list.Count);
                        list.CopyTo(arr, 0);
                        value = arr;
                    }
                    else
                    {
                        value = list;
                    }
                    return true;
                }
                if (typeof(Object).IsAssignableFrom(type))
                {
                    if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object))
                    {
                        // Objects inside the layout are found by path from the root, and the first
                        // component of the member's type on that object is taken; Unity stores
                        // such references by file ID.
                        return TryResolvePath(s, type, root, out value, out error);
                    }
                    // Other assets are loaded through Resources.Load using the written text as the
                    // path, whereas Unity stores such references by asset GUID.
                    value = Resources.Load(s, type);
                    return true;
                }
            }
            catch (Exception e)
            {
                error = "cannot read '" + s + "' as " + type.Name + " (" + e.Message + ")";
                return false;
            }
            // Fields of a [Serializable] class are set by name whether they are public or not,
            // whereas Unity serializes only its public and [SerializeField] fields.
            if (type.IsClass && type.IsSerializable)
            {
                // A [Serializable] class: its fields as "field:value,field:value".
                value = Activator.CreateInstance(type);
                foreach (string pair in s.Split(','))
                {
                    int colon = pair.IndexOf(':');
                    FieldInfo f = type.GetField(pair.Substring(0, colon), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    object v;
                    if (f == null || !TryConvert(new Token { Text = pair.Substring(colon + 1) }, f.FieldType, root, out v, out error))
                    {
                        error = error ?? "no field '" + pair + "'";
                        return false;
                    }
                    f.SetValue(value, v);
                }
                return true;
            }
            error = "no layout syntax for values of type " + type.FullName;
            return false;
        }

        private static bool TryResolvePath(string s, Type type, GameObject root, out object value, out string error)
        {
            value = null;
            error = null;
            string path = s;
            string typeName = null;
            int hash = s.IndexOf('#');
            if (hash >= 0)
            {
                path = s.Substring(0, hash);
                typeName = s.Substring(hash + 1);
            }
            Transform target = path == "." || path.Length == 0 ? root.transform : root.transform.Find(path.StartsWith("./") ? path.Substring(2) : path);
            if (target == null)
            {
                error = "no object at path '" + path + "'";
                return false;
            }
            Object result;
            if (typeName != null)
            {
                Type ct = ResolveType(typeName, false);
                if (ct == null)
                {
                    error = "unknown type '" + typeName + "'";
                    return false;
                }
                result = ct == typeof(GameObject) ? (Object)target.gameObject : target.gameObject.GetComponent(ct);
            }
            else if (type == typeof(GameObject) || type == typeof(Object))
            {
                result = target.gameObject;
            }
            else
            {
                result = target.gameObject.GetComponent(type);
            }
            if (result == null || !type.IsInstanceOfType(result))
            {
                error = "no " + (typeName ?? type.Name) + " on '" + path + "'";
                return false;
            }
            value = result;
            return true;
        }

        // ---------------------------------------------------------------- types

        /// <summary>
        /// A type by simple or full name: this engine's assembly first, then the other assemblies of the engine's
        /// AssemblyLoadContext (not the AppDomain: tests may load several copies of the game side by side).
        /// </summary>
        internal static Type ResolveType(string name, bool componentOnly)
        {
            string key = (componentOnly ? "c:" : "t:") + name;
            Type found;
            if (s_TypeCache.TryGetValue(key, out found))
            {
                return found;
            }
            Assembly engine = typeof(GameObject).Assembly;
            found = FindIn(engine, name, componentOnly);
            if (found == null)
            {
                AssemblyLoadContext alc = AssemblyLoadContext.GetLoadContext(engine);
                if (alc != null)
                {
                    foreach (Assembly asm in alc.Assemblies)
                    {
                        if (asm == engine || asm.IsDynamic)
                        {
                            continue;
                        }
                        string an = asm.GetName().Name;
                        if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "netstandard" || an == "mscorlib")
                        {
                            continue;
                        }
                        found = FindIn(asm, name, componentOnly);
                        if (found != null)
                        {
                            break;
                        }
                    }
                }
            }
            if (found != null)
            {
                s_TypeCache[key] = found;
            }
            return found;
        }

        private static Type FindIn(Assembly asm, string name, bool componentOnly)
        {
            Type[] types;
            try
            {
                types = asm.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            foreach (Type t in types)
            {
                // The first type found with a matching simple or full name wins. Two types that
                // share a simple name in different namespaces are therefore chosen by assembly and
                // type order, whereas Unity identifies a script by its asset GUID.
                if (t == null || (t.Name != name && t.FullName != name) || t.IsGenericTypeDefinition)
                {
                    continue;
                }
                if (componentOnly && !typeof(Component).IsAssignableFrom(t))
                {
                    continue;
                }
                if (!componentOnly && !typeof(Object).IsAssignableFrom(t))
                {
                    continue;
                }
                return t;
            }
            return null;
        }
    }
}
