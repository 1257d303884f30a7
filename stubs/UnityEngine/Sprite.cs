// Stand-in for the game engine's UnityEngine.Sprite: a named image asset with no pixels.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
