// Stand-in for Unity's PlayerPrefs (UnityEngine); see README.
// Values are kept in memory, typed as Unity keeps them (int, string). The file is read at first use
// and written by Save() (and by EngineHost.Quit): EngineHost.PlayerPrefsPath if set, else $UNITY_PLAYERPREFS,
// else PlayerPrefs.json in the working folder. File format (JSON):
//   { "ints": { "key": 1 }, "strings": { "key": "text" } }
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only int and string values: Unity's GetFloat, SetFloat, DeleteAll and one-argument GetString
    /// are absent from this stub.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;
        private static string s_Path;

        private sealed class FileModel
        {
            public Dictionary<string, int> ints { get; set; }
            public Dictionary<string, string> strings { get; set; }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    Load();
                }
                return s_Values;
            }
        }

        internal static string FilePath
        {
            get
            {
                if (!string.IsNullOrEmpty(EngineHost.PlayerPrefsPath))
                {
                    return EngineHost.PlayerPrefsPath;
                }
                string env = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                if (!string.IsNullOrEmpty(env))
                {
                    return env;
                }
                return Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json");
            }
        }

        private static void Load()
        {
            s_Values = new Dictionary<string, object>();
            s_Path = FilePath;
            if (!File.Exists(s_Path))
            {
                return;
            }
            try
            {
                FileModel model = JsonSerializer.Deserialize<FileModel>(File.ReadAllText(s_Path));
                if (model == null)
                {
                    return;
                }
                if (model.ints != null)
                {
                    foreach (KeyValuePair<string, int> kv in model.ints)
                    {
                        s_Values[kv.Key] = kv.Value;
                    }
                }
                if (model.strings != null)
                {
                    foreach (KeyValuePair<string, string> kv in model.strings)
                    {
                        s_Values[kv.Key] = kv.Value;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + s_Path + ": " + e.Message);
            }
        }

        public static void Save()
        {
            FileModel model = new FileModel
            {
                ints = new Dictionary<string, int>(),
                strings = new Dictionary<string, string>()
            };
            foreach (KeyValuePair<string, object> kv in Values)
            {
                if (kv.Value is int)
                {
                    model.ints[kv.Key] = (int)kv.Value;
                }
                else
                {
                    model.strings[kv.Key] = (string)kv.Value;
                }
            }
            string path = s_Path ?? FilePath;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllText(path, JsonSerializer.Serialize(model, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
    }
}
