/*
 * An entity whose SetSprite shows a sprite picked at random from its sprites list; its create and
 * destroy hooks only call the base.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuaroRio.Application.Entities
{
    public class WheelParticle : Entity
    {
        [Header("WheelParticle sprites")]
        public List<Sprite> sprites;

        protected override void OnCreate()
        {
            base.OnCreate();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
        public virtual void SetSprite()
        {
            Node_Misc.SetSprite(this, sprites.Random());
        }
    }
}
