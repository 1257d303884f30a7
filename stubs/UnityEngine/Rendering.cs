// Stand-in for the game engine's UnityEngine.Rendering enums that the game sets.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }

    public enum LightProbeUsage { Off, BlendProbes }

    public enum ReflectionProbeUsage { Off, BlendProbes }
}
