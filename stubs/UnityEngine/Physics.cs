// Stand-in for the game engine's UnityEngine.Physics: overlap queries against the sphere colliders.
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return PlayerLoop.Colliders().Where(c => c.Touches(position, radius)).ToArray();
        }
    }
}
