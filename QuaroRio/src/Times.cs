using System;

namespace QuaroRio
{
    public static class Times
    {
        /// <summary>
        /// Whole seconds since 1970, UTC.
        /// </summary>
        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// A missing key reads as 0, so it counts as long ago.
        /// </summary>
        public static bool HoursElapsedSince(string key, int hours)
        {
            return Now() - Storage.GetInt(key) >= hours * 3600;
        }
    }
}
