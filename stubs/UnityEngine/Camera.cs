// Stand-in for the game engine's UnityEngine.Camera: no rendering; a plain orthographic projection onto the display.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2 + local.x * 100, Screen.height / 2 + local.y * 100, local.z);
        }
    }
}
