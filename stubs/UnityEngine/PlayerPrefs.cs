// Stand-in for UnityEngine.PlayerPrefs: kept in prefs.json under the folder named by env UNITY_PREFS (default the temp folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(Environment.GetEnvironmentVariable("UNITY_PREFS") ?? Path.GetTempPath(), "prefs.json");
        static readonly Dictionary<string, string> prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        /// <summary>
        /// Changes reach the file only through Save here; Unity also writes them when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }
}
