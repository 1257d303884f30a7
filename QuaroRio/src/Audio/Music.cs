/*
 * Keeps one registered song and plays it only while the stored music setting is on. A missing
 * setting reads 0, which is ENABLE, so music starts on. ChangeState flips and saves the setting,
 * then stops or restarts the registered song.
 */
using UnityEngine;

namespace QuaroRio.Audio
{
    /// <summary>
    /// Plays the level's song while music is on; turning it off stops the song.
    /// </summary>
    public static class Music
    {
        public enum State { ENABLE, DISABLE }

        private static AudioSource song;

        public static State state
        {
            get { return (State)Storage.GetInt("music.state"); }
        }

        public static void ChangeState()
        {
            Storage.SetInt("music.state", (int)(state == State.ENABLE ? State.DISABLE : State.ENABLE));
            Storage.Save();
            if (song && state == State.DISABLE)
            {
                song.Stop();
            }
            else if (song)
            {
                Play(song);
            }
        }

        public static void Play(AudioSource song)
        {
            // The song is remembered even while music is off, so a later ChangeState back to
            // ENABLE can start it.
            Music.song = song;
            if (state == State.ENABLE)
            {
                song.Play();
            }
        }
    }
}
