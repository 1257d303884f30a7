// Stand-in for the DG.Tweening tween library (not on NuGet): appended steps play one after another, joined ones together, looping as set.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        private readonly List<List<Tween>> steps = new List<List<Tween>>();
        private int step;

        public Sequence(object target) : base(target, 0)
        {
        }

        public Sequence Append(Tween tween)
        {
            playing.Remove(tween);
            steps.Add(new List<Tween> { tween });
            return this;
        }

        public Sequence Join(Tween tween)
        {
            if (steps.Count == 0)
            {
                steps.Add(new List<Tween>());
            }
            playing.Remove(tween);
            steps[steps.Count - 1].Add(tween);
            return this;
        }

        internal override float Advance(float dt)
        {
            float begin = dt;
            while (!killed)
            {
                if (step == steps.Count)
                {
                    if (loops == 0)
                    {
                        done = true;
                        onComplete?.Invoke();
                        return dt;
                    }
                    // Each pass through here replays every step, so loops=n plays the sequence n+1
                    // times and a negative count repeats forever, whereas in DOTween loops is the
                    // total number of cycles.
                    loops = loops > 0 ? loops - 1 : loops;
                    Rewind();
                    if (dt == begin)
                    {
                        return -1;
                    }
                    begin = dt;
                }
                float left = dt;
                bool running = false;
                foreach (Tween tween in steps[step].ToArray())
                {
                    if (tween.done)
                    {
                        continue;
                    }
                    float rest = tween.Advance(dt);
                    if (killed)
                    {
                        return -1;
                    }
                    if (rest < 0)
                    {
                        running = true;
                    }
                    else
                    {
                        left = Math.Min(left, rest);
                    }
                }
                if (running)
                {
                    return -1;
                }
                dt = left;
                step++;
            }
            return -1;
        }

        internal override void Rewind()
        {
            base.Rewind();
            step = 0;
            foreach (List<Tween> tweens in steps)
            {
                foreach (Tween tween in tweens)
                {
                    tween.Rewind();
                }
            }
        }
    }
}
