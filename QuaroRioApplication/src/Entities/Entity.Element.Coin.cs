/*
 * A collectible element that bobs and spins from creation: one looping sequence moves it 0.3 up
 * and back down over 0.5 each with sine easing, another keeps adding 10 degrees of Y rotation
 * every 0.1.
 */
using UnityEngine;
using QuaroRio.Application.Level;
using DG.Tweening;
namespace QuaroRio.Application.Entities
{
    public class Coin : Element
    {
        [System.Serializable]
        public struct AudioSources
        {
            public AudioSource coin;
        }
        [Header("Audio sources references")]
        public AudioSources audioSources;
        protected override void OnCreate()
        {
            base.OnCreate();
            Spawn(Sequence(this.MoveBy(0.5f, 0.0f, 0.3f, 0.0f).SetEase(Ease.InOutSine), this.MoveBy(0.5f, 0.0f, -0.3f, 0.0f).SetEase(Ease.InOutSine), this.Loops()),
                  Sequence(this.RotateBy(0.1f, 0, 10, 0), this.Loops(DG.Tweening.LoopType.Incremental)));
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.SetParent(null);
        }
    }
}
