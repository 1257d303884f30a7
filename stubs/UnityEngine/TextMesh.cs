// Stand-in for the game engine's UnityEngine.TextMesh: a text and a colour, no drawing.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}
