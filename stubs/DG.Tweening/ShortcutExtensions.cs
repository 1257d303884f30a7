// Stand-in for the DG.Tweening tween library (not on NuGet): pause, play and kill the tweens whose target is a transform.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOPause(this Transform target)
        {
            foreach (Tween tween in Tween.Of(target))
            {
                tween.paused = true;
            }
        }

        public static void DOPlay(this Transform target)
        {
            foreach (Tween tween in Tween.Of(target))
            {
                tween.paused = false;
            }
        }

        public static void DOTogglePause(this Transform target)
        {
            foreach (Tween tween in Tween.Of(target))
            {
                tween.paused = !tween.paused;
            }
        }

        public static void DOKill(this Transform target, bool complete = false)
        {
            foreach (Tween tween in Tween.Of(target))
            {
                tween.Kill(complete);
            }
        }
    }
}
