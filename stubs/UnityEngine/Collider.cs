// Stand-in for the game engine's UnityEngine.Collider: a sphere of half its world scale's largest side.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal float radius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z))) / 2;
            }
        }

        internal bool Touches(Vector3 center, float radius)
        {
            return (transform.position - center).magnitude < this.radius + radius;
        }

        /// <summary>
        /// Searches parents like Unity's attachedRigidbody, but yields the collider's own object
        /// rather than null when none is found.
        /// </summary>
        internal GameObject body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody>())
                    {
                        return t.gameObject;
                    }
                }
                return gameObject;
            }
        }
    }
}
