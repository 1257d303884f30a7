// Stand-in for the ad service: no ads are fetched; showing one prints it while ads are on, the setting is kept in PlayerPrefs.
using System;
using UnityEngine;

namespace QuaroRio.Platform
{
    public static class Ad
    {
        public enum State { ENABLE, DISABLE }

        public enum Type { CHARTBOOST }

        public static State state
        {
            get { return (State)PlayerPrefs.GetInt("ad.state"); }
        }

        public static void Enable()
        {
            PlayerPrefs.SetInt("ad.state", (int)State.ENABLE);
        }

        public static void Disable()
        {
            PlayerPrefs.SetInt("ad.state", (int)State.DISABLE);
        }

        public static void Show(Type type)
        {
            if (state == State.ENABLE)
            {
                Console.WriteLine("ad " + type);
            }
        }
    }
}
