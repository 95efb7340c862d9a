// Stand-in for UnityEngine.PlayerPrefs: kept in one file, PlayerPrefs.json under Application.persistentDataPath; Save() writes it.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Values
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, string> Strings = new Dictionary<string, string>();
        }

        static Values values;

        /// <summary>
        /// Unity keeps PlayerPrefs in a store of the platform, such as the Windows registry or a
        /// macOS plist; here all keys live in this one JSON file.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Values All
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Values>(File.ReadAllText(FilePath)) : new Values();
                return values;
            }
        }

        public static void SetInt(string key, int value) { DeleteKey(key); All.Ints[key] = value; }

        public static int GetInt(string key, int defaultValue = 0) { return All.Ints.TryGetValue(key, out var v) ? v : defaultValue; }

        public static void SetString(string key, string value) { DeleteKey(key); All.Strings[key] = value; }

        public static string GetString(string key, string defaultValue = "") { return All.Strings.TryGetValue(key, out var v) ? v : defaultValue; }

        public static bool HasKey(string key) { return All.Ints.ContainsKey(key) || All.Strings.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            All.Ints.Remove(key);
            All.Strings.Remove(key);
        }

        public static void DeleteAll() { values = new Values(); }

        public static void Save()
        {
            if (values != null) File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }
}
