/*
 * Parses hex colour strings and picks a random item from a list.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace QuaroRio
{
    public static class Extensions
    {
        /// <summary>
        /// Reads "#RRGGBB" or "#RRGGBBAA".
        /// </summary>
        public static Color ToColor(this string hex)
        {
            hex = hex.TrimStart('#');
            float[] channels = { 1, 1, 1, 1 };
            // Reads one channel for each two hex digits and leaves the rest at 1: "#FF8000" gives
            // 1, 128/255 ≈ 0.502, 0 and alpha 1.
            for (int i = 0; i < hex.Length / 2; i++)
            {
                channels[i] = int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
            }
            return new Color(channels[0], channels[1], channels[2], channels[3]);
        }

        public static T Random<T>(this List<T> list)
        {
            // The upper bound of the int Range is exclusive, so any index from 0 to Count-1 can
            // come up; the list must not be empty.
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
