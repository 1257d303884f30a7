// Stand-in for the game engine's UnityEngine.SpriteRenderer: a sprite and a colour, no drawing.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
