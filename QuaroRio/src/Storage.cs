/*
 * Wraps PlayerPrefs. A missing key reads 0, so GetBool is false for it; GetBool is true only for a
 * stored 1. Save writes pending changes to disk.
 */
using UnityEngine;

namespace QuaroRio
{
    public static class Storage
    {
        public static bool GetBool(string key)
        {
            return PlayerPrefs.GetInt(key) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
