using System;
using QuaroRio.Config;
using UnityEngine;

namespace QuaroRio.Application.Level
{
    /// <summary>
    /// One placed element of the level: the pool it comes from, where it goes and how it acts.
    /// </summary>
    [Serializable]
    public class LineNode
    {
        public Pool pool;
        public Vector3 position;
        public int decorationType;
        public BeatType beatType;
        public bool isGroup;
        public Vector3 scale;
        public int decorationSubIndex;
        public Vector3 rotate;
        public Vector3 velocity;
        public Vector3 move;
        public int modeId;
        public int partId;
    }
}
