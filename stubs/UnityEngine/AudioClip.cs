// Stand-in for the game engine's UnityEngine.AudioClip: a named sound asset with no samples.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
