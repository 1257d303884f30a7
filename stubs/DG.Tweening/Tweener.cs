// Stand-in for the DG.Tweening tween library (not on NuGet): a tween of one value, read when it starts and written each frame.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private readonly Action begin;
        private readonly Action<float> update;

        public Tweener(object target, float duration, Action begin, Action<float> update) : base(target, duration)
        {
            this.begin = begin;
            this.update = update;
        }

        protected override void OnBegin()
        {
            begin();
        }

        protected override void OnUpdate(float t)
        {
            update(t);
        }
    }
}
