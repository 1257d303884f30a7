// Stand-in for the game engine's UnityEngine.Mathf.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(a - b) < 1e-6f * Math.Max(1, Math.Max(Math.Abs(a), Math.Abs(b)));
        }

        public static float Abs(float value)
        {
            return Math.Abs(value);
        }
    }
}
