// Stand-in for the game engine's UnityEngine.Time: frames of 0.02 s unless a test sets another frame time.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; set; } = 0.02f;
        public static float fixedDeltaTime { get; } = 0.02f;
        public static float time { get; internal set; }
    }
}
