/*
 * Static beat and sub-beat events raised by Generator; the null check means raising one with no
 * subscribers does nothing.
 */
using System;

namespace QuaroRio.Application.Level
{
    public static class EventManager
    {
        public static event Action<Beat> beat;
        public static event Action<Beat, int> subBeat;

        public static void OnBeat(Beat current)
        {
            beat?.Invoke(current);
        }

        public static void OnSubBeat(Beat current, int count)
        {
            subBeat?.Invoke(current, count);
        }
    }
}
