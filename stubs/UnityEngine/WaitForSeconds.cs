// Stand-in for the game engine's UnityEngine.WaitForSeconds: a coroutine's pause.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
