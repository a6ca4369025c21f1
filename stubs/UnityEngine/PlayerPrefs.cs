// Stand-in for the Unity engine (which cannot run here): PlayerPrefs, kept in a JSON file beside
// the running program and written on each set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Store store;

        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store Data => store ??= File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();

        /// <summary>
        /// Each value type has its own dictionary here, so one key can hold an int and a string at
        /// once; in Unity a key holds one value.
        /// </summary>
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);

        public static int GetInt(string key) => Data.ints.GetValueOrDefault(key);

        public static float GetFloat(string key) => Data.floats.GetValueOrDefault(key);

        public static string GetString(string key) => Data.strings.GetValueOrDefault(key, "");

        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
            Write();
        }

        public static void SetFloat(string key, float value)
        {
            Data.floats[key] = value;
            Write();
        }

        public static void SetString(string key, string value)
        {
            Data.strings[key] = value;
            Write();
        }

        public static void DeleteAll()
        {
            store = new Store();
            Write();
        }

        internal static void Reload()
        {
            store = null;
        }

        static void Write()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(store));
        }
    }
}
