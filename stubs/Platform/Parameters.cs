// Stand-in for the remote config service: the values come from the key=value file that REMOTE_CONFIG names.
using System;
using System.IO;
using System.Linq;

namespace QuaroRio.Platform.Firebase
{
    public static class Parameters
    {
        public static string GetString(string key, string fallback)
        {
            string file = Environment.GetEnvironmentVariable("REMOTE_CONFIG");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return fallback;
            }
            string line = File.ReadLines(file).FirstOrDefault(l => l.StartsWith(key + "="));
            return line == null ? fallback : line.Substring(key.Length + 1);
        }
    }
}
