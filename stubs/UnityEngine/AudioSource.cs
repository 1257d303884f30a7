// Stand-in for the game engine's UnityEngine.AudioSource: playing prints the clip's name instead of sounding.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("play " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
