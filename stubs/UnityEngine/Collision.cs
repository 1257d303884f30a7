// Stand-in for the game engine's UnityEngine.Collision: the other body in a contact.
namespace UnityEngine
{
    public class Collision
    {
        public GameObject gameObject;
    }
}
