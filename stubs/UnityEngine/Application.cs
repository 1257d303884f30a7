// Stand-in for the game engine's UnityEngine.Application: opening an address prints it.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }
}
