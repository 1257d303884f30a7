// Stand-in for the game engine's UnityEngine.Random: a seedable generator.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static float Range(float min, float max)
        {
            // Never returns max, unlike Unity, whose float Range includes it.
            return min + (float)random.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
