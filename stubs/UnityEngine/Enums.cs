// Stand-in for the game engine's rigidbody setting enums.
namespace UnityEngine
{
    public enum RigidbodyInterpolation { None, Interpolate }

    public enum CollisionDetectionMode { Discrete, Continuous }
}
