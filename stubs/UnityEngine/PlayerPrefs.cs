// Stand-in for the Unity engine (UnityEngine), not the engine: PlayerPrefs, kept in a file outside
// the project (per user, or the file that PLAYERPREFS_FILE names), so settings survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        static string file => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "Ludo", "prefs");

        static Dictionary<string, string> stored => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static void SetString(string key, string value) => stored[key] = value;

        public static string GetString(string key, string defaultValue = "") => stored.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetInt(string key, int value) => stored[key] = value.ToString();

        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, stored.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }
}
