// Stand-in for the game engine's UnityEngine.MeshRenderer: the settings the game writes, no drawing.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
        public ShadowCastingMode shadowCastingMode;
        public bool receiveShadows = true;
        public LightProbeUsage lightProbeUsage;
        public ReflectionProbeUsage reflectionProbeUsage;
    }
}
