// Stand-in for the game engine's UnityEngine.MonoBehaviour: a script component driven by the PlayerLoop stand-in.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(this, routine);
        }

        internal override Component Clone()
        {
            MonoBehaviour clone = (MonoBehaviour)base.Clone();
            clone.awoken = false;
            clone.started = false;
            return clone;
        }
    }
}
