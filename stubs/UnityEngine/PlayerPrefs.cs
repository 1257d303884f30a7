// Stand-in for the game engine's UnityEngine.PlayerPrefs: int values, kept in the file that PLAYERPREFS names between launches, else for the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Holds only ints, unlike Unity, which also stores floats and strings.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
        private static readonly Dictionary<string, int> values = Load();

        private static Dictionary<string, int> Load()
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return new Dictionary<string, int>();
            }
            return File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        public static void Save()
        {
            if (!string.IsNullOrEmpty(file))
            {
                File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
            }
        }
    }
}
