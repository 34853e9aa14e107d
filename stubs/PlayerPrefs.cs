// Stand-in for UnityEngine.PlayerPrefs: whole numbers by key, kept in a file so they survive a
// restart. The file is PLAYERPREFS_PATH when that environment variable is set, else
// ~/.config/unity3d/PlayerPrefs.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "PlayerPrefs.txt");

        static Dictionary<string, int> Load() => !File.Exists(FilePath)
            ? new Dictionary<string, int>()
            : File.ReadAllLines(FilePath).Select(line => line.Split('=', 2)).ToDictionary(kv => kv[0], kv => int.Parse(kv[1]));

        public static bool HasKey(string key) => Load().ContainsKey(key);

        public static int GetInt(string key) => Load().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, prefs.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
