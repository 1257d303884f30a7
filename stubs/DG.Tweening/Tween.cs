// Stand-in for the DG.Tweening tween library (not on NuGet): a timed step that plays from creation, advanced each frame by TweenUpdater.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal static readonly List<Tween> playing = new List<Tween>();
        private static TweenUpdater updater;
        public readonly object target;
        public readonly float duration;
        public Action onComplete;
        public int loops { get; protected set; }
        public LoopType loopType { get; protected set; }
        internal bool paused;
        internal bool killed;
        internal bool done;
        private Ease ease = Ease.Linear;
        private float amplitude;
        private float period;
        private float elapsed;
        private bool started;

        public Tween(object target, float duration)
        {
            if (updater == null || !updater.gameObject.activeSelf)
            {
                playing.Clear();
                updater = new GameObject("DOTween").AddComponent<TweenUpdater>();
            }
            this.target = target;
            this.duration = duration;
            playing.Add(this);
        }

        internal static List<Tween> Of(object target)
        {
            return playing.Where(t => t.target == target).ToList();
        }

        public Tween SetEase(Ease ease, float amplitude = 0, float period = 0)
        {
            this.ease = ease;
            this.amplitude = amplitude;
            this.period = period;
            return this;
        }

        /// <summary>
        /// Only Sequence reads loops here, so a lone Tween or Tweener plays once whatever is set;
        /// loopType is never read, so Incremental acts as Restart, while DOTween repeats any tween
        /// and offsets Incremental loops.
        /// </summary>
        public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        protected virtual void OnBegin()
        {
        }

        protected virtual void OnUpdate(float t)
        {
        }

        // Returns the time left over once it is done, or -1 while it runs.
        internal virtual float Advance(float dt)
        {
            if (!started)
            {
                started = true;
                OnBegin();
            }
            elapsed += dt;
            OnUpdate(Evaluate(elapsed >= duration ? 1 : elapsed / duration));
            if (elapsed < duration)
            {
                return -1;
            }
            done = true;
            onComplete?.Invoke();
            return elapsed - duration;
        }

        internal virtual void Rewind()
        {
            started = false;
            done = false;
            elapsed = 0;
        }

        internal void Kill(bool complete)
        {
            if (complete)
            {
                loops = 0;
                Advance(float.MaxValue);
            }
            killed = true;
            playing.Remove(this);
        }

        private float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.InSine:
                    return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InOutSine:
                    return (1 - (float)Math.Cos(t * Math.PI)) / 2;
                case Ease.OutElastic:
                    return OutElastic(t);
                case Ease.InElastic:
                    return 1 - OutElastic(1 - t);
            }
            return t;
        }

        private float OutElastic(float t)
        {
            if (t <= 0 || t >= 1)
            {
                return t <= 0 ? 0 : 1;
            }
            float p = period > 0 ? period : 0.3f;
            float a = Math.Max(amplitude, 1);
            double s = p / (2 * Math.PI) * Math.Asin(1 / a);
            return (float)(a * Math.Pow(2, -10 * t) * Math.Sin((t - s) * 2 * Math.PI / p) + 1);
        }
    }
}
