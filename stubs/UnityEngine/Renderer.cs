// Stand-in for the game engine's UnityEngine.Renderer: holds materials, draws nothing; each clone gets its own materials.
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material[] materials = { new Material() };

        public Material material
        {
            get { return materials[0]; }
        }

        internal override Component Clone()
        {
            Renderer clone = (Renderer)base.Clone();
            clone.materials = materials.Select(m => new Material { name = m.name, color = m.color }).ToArray();
            return clone;
        }
    }
}
