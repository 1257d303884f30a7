/*
 * Small helpers for chance, random floats, clamping and absolute values.
 */
namespace QuaroRio
{
    /// <summary>
    /// Shadows System.Math inside QuaroRio.
    /// </summary>
    public static class Math
    {
        public static bool Probably(int percent)
        {
            // Range gives 0 to 99, so Probably(30) is true for 30 of the 100 values; 0 or less is
            // never true, and 100 or more is always true.
            return UnityEngine.Random.Range(0, 100) < percent;
        }

        public static float Random(float min, float max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        public static int Range(int value, int min, int max)
        {
            // Clamps the value: Range(150, 0, 100) gives 100.
            return System.Math.Clamp(value, min, max);
        }

        public static float Abs(float value)
        {
            return System.Math.Abs(value);
        }
    }
}
