// Stand-in for the game engine's UnityEngine.Object (the engine is not rebuilt): the base of scene objects and assets.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (clone.activeInHierarchy)
            {
                PlayerLoop.Wake(clone);
            }
            return clone;
        }
    }
}
