/*
 * Walks the lines list in order, takes each line's node from its pool and places it once the
 * camera comes within distance. It also counts quarter beats from frame time to raise beat events.
 * Reset empties the pools, rewinds to the first line and hands the song to Music.
 */
using System.Collections.Generic;
using QuaroRio.Application.Entities;
using QuaroRio.Audio;
using UnityEngine;

namespace QuaroRio.Application.Level
{
    /// <summary>
    /// Builds the level's lines as the camera comes within distance of them, raises the beats of
    /// the song and plays it.
    /// </summary>
    public class Generator : Entity
    {
        [System.Serializable]
        public struct Components
        {
            public Plate plate;
        }

        [Header("Generator references")]
        public new Components components;
        public float distance = 30;
        public List<LineNode> lines = new List<LineNode>();
        public float bpm = 120;
        public AudioSource song;

        private int index;
        private int quarters;
        private float time;
        private Beat beat = new Beat(0);

        public void Reset()
        {
            foreach (Pool pool in controller.Pools())
            {
                pool.Clear();
            }
            index = 0;
            Music.Play(song);
        }

        private void Update()
        {
            float z = Node_Position.GetPositionZ(controller.cameras.main) + distance;
            // Lines must be sorted by z, because the loop stops at the first line that is still
            // too far. With the camera at z 10 and distance 30, lines up to z 40 are built.
            while (index < lines.Count && lines[index].position.z <= z)
            {
                Build(lines[index++]);
            }

            // The beat comes every 60 / bpm seconds, and the sub-beats on its quarters between.
            time += Time.deltaTime;
            // 15 / bpm is one quarter beat: 0.125 s at 120 bpm, so four quarters make 0.5 s. The
            // loop catches up on several quarters in one long frame.
            while (time >= 15 / bpm)
            {
                time -= 15 / bpm;
                quarters++;
                if (quarters % 4 == 0)
                {
                    beat = new Beat(quarters / 4);
                    EventManager.OnBeat(beat);
                }
                else
                {
                    // A sub-beat carries 1, 2 or 3, along with the last whole beat.
                    EventManager.OnSubBeat(beat, quarters % 4);
                }
            }
        }

        private void Build(LineNode line)
        {
            Node node = line.pool.Create();
            Node_Position.SetPosition(node, line.position);
            if (node is Element element)
            {
                element.UpdateData(line);
                element.SetBeat(true);
            }
            if (node is DecorationGroup group)
            {
                // The int upper bound of Random.Range is exclusive, so a group gets 1 to 8
                // children.
                group.BuildChildren(Random.Range(1, 9));
            }
        }
    }
}
