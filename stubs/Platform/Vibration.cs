// Stand-in for the device's vibration: a phone that has it; a pulse prints, the setting is kept in PlayerPrefs.
using System;
using UnityEngine;

namespace QuaroRio.Platform
{
    public static class Vibration
    {
        public enum State { ENABLE, DISABLE }

        public enum Style { HARD, WEAK }

        public static State state
        {
            get { return (State)PlayerPrefs.GetInt("vibration.state"); }
        }

        public static void ChangeState()
        {
            PlayerPrefs.SetInt("vibration.state", (int)(state == State.ENABLE ? State.DISABLE : State.ENABLE));
        }

        public static bool Support()
        {
            return true;
        }

        public static void Vibrate(Style style)
        {
            Console.WriteLine("vibrate " + style);
        }
    }
}
