// Stand-in for the game engine's UnityEngine.Material: only its colour, nothing is drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }
}
