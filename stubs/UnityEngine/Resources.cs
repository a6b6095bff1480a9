// Stand-in for Unity's Resources (UnityEngine); see README.
// Path lookup under <EngineHost.AssetsRoot>/Resources: a GameObject (or a component on it) comes from
// <path>.prefab in the layout format (LayoutLoader); a TextAsset from <path>.txt, .json or .bytes; any other
// Object type (Texture, Sprite, Material, AudioClip, ...) is a blank placeholder named after the path's last
// segment. Each asset is loaded once and the same object is returned on every later load, as in Unity.
// Asset objects are not in the scene: they get no messages and Find does not see them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, TextAsset> s_Texts = new Dictionary<string, TextAsset>();
        private static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>();
        private static readonly string[] s_TextExtensions = new string[] { ".txt", ".json", ".bytes" };

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        internal static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            Type type = systemTypeInstance ?? typeof(Object);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = LoadPrefab(path, true);
                if (go == null || type == typeof(GameObject))
                {
                    return go;
                }
                return go.GetComponent(type);
            }
            if (type == typeof(TextAsset))
            {
                return LoadText(path, true);
            }
            if (type == typeof(Object))
            {
                Object found = LoadPrefab(path, false);
                if (found == null)
                {
                    found = LoadText(path, false);
                }
                if (found == null)
                {
                    Debug.LogWarning("Resources.Load: nothing at '" + path + "'");
                }
                return found;
            }
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
            {
                return null;
            }
            string key = type.FullName + "|" + path;
            Object placeholder;
            if (!s_Placeholders.TryGetValue(key, out placeholder))
            {
                placeholder = (Object)Activator.CreateInstance(type, true);
                int slash = path.LastIndexOf('/');
                placeholder.name = slash >= 0 ? path.Substring(slash + 1) : path;
                s_Placeholders[key] = placeholder;
            }
            return placeholder;
        }

        private static string FullPath(string path, string extension)
        {
            return Path.Combine(EngineHost.AssetsRoot, "Resources", path + extension);
        }

        private static GameObject LoadPrefab(string path, bool warn)
        {
            GameObject go;
            if (s_Prefabs.TryGetValue(path, out go) && !Object.IsNativeNull(go))
            {
                return go;
            }
            string file = FullPath(path, ".prefab");
            if (!File.Exists(file))
            {
                if (warn)
                {
                    Debug.LogWarning("Resources.Load: no layout at " + file);
                }
                return null;
            }
            go = LayoutLoader.Load(file);
            if (go != null)
            {
                s_Prefabs[path] = go;
            }
            return go;
        }

        private static TextAsset LoadText(string path, bool warn)
        {
            TextAsset text;
            if (s_Texts.TryGetValue(path, out text))
            {
                return text;
            }
            foreach (string ext in s_TextExtensions)
            {
                string file = FullPath(path, ext);
                if (File.Exists(file))
                {
                    int slash = path.LastIndexOf('/');
                    text = TextAsset.FromBytes(slash >= 0 ? path.Substring(slash + 1) : path, File.ReadAllBytes(file));
                    s_Texts[path] = text;
                    return text;
                }
            }
            if (warn)
            {
                Debug.LogWarning("Resources.Load: no text asset at '" + path + "'");
            }
            return null;
        }
    }
}
