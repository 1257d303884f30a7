/*
 * Plays a given AudioSource only while the stored sound setting is on. The setting starts as
 * ENABLE because a missing key reads 0, and ChangeState flips it and saves it.
 */
using UnityEngine;

namespace QuaroRio.Audio
{
    public static class Sound
    {
        public enum State { ENABLE, DISABLE }

        public static State state
        {
            get { return (State)Storage.GetInt("sound.state"); }
        }

        public static void ChangeState()
        {
            Storage.SetInt("sound.state", (int)(state == State.ENABLE ? State.DISABLE : State.ENABLE));
            Storage.Save();
        }

        public static void Play(AudioSource source)
        {
            if (state == State.ENABLE)
            {
                source.Play();
            }
        }
    }
}
