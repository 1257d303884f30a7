// Stand-in for the DG.Tweening tween library (not on NuGet): the hidden behaviour that advances every playing, unpaused tween by Time.deltaTime.
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenUpdater : MonoBehaviour
    {
        private void Update()
        {
            foreach (Tween tween in Tween.playing.ToArray())
            {
                if (!tween.paused && !tween.killed && tween.Advance(Time.deltaTime) >= 0)
                {
                    Tween.playing.Remove(tween);
                }
            }
        }
    }
}
