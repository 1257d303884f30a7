/*
 * A decoration that patrols along x or z at node.velocity and spins by node.rotate, reversing at
 * the ends of its range. The shared sign d sets both travel and spin direction. Each reversal,
 * whether from a beat or from reaching the limit, flips d and restarts the looping 2-second
 * rotation of 180 degrees times node.rotate per axis. Touching an object tagged CHARACTER or BALL
 * halts tweens, beating and travel until DoRotate or the next OnCreate.
 */
using QuaroRio.Application.Level;
using UnityEngine;

namespace QuaroRio.Application.Entities
{
    public class DecorationMotion : Decoration
    {
        int d = 1;
        public bool allowRotate = true;
        protected override void OnCreate()
        {
            base.OnCreate();
            this.allowRotate = true;
        }
        protected void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.CompareTag("CHARACTER") ||
                collision.gameObject.CompareTag("BALL"))
            {
                this.StopTweens();
                this.beat = false;
                this.allowRotate = false;
            }
        }
        protected override void OnBeat(Beat beat)
        {
            if (this.beat)
            {
                // Each beat reverses travel as well as spin, since both use d.
                d = -d;
                StopTweens();
                Sequence(this.RotateBy(2f, -d * 180 * node.rotate.x, -d * 180 * node.rotate.y, -d * 180 * node.rotate.z),
                         this.Loops(DG.Tweening.LoopType.Incremental));
            }
        }
        public void DoRotate()
        {
            this.allowRotate = true;
            Sequence(this.RotateBy(2f, -d * 180 * node.rotate.x, -d * 180 * node.rotate.y, -d * 180 * node.rotate.z),
                         this.Loops(DG.Tweening.LoopType.Incremental));
        }
        protected override void LateUpdate()
        {
            // Element's off-camera check runs before the element moves.
            base.LateUpdate();
            if (allowRotate)
            {
                if (QuaroRio.Node_Position.GetPositionZ(this) < QuaroRio.Node_Position.GetPositionZ(controller.cameras.main) + controller.generator.distance)
                {
                    if (!Mathf.Approximately(node.velocity.x, 0.0f))
                    {
                        // The step is scaled by the frame time, so the speed is the same whatever
                        // the frame rate.
                        QuaroRio.Node_Position.SetPositionX(this, QuaroRio.Node_Position.GetPositionX(this) + d * Time.deltaTime * node.velocity.x);
                        // Example: with orgPosition.x 0, move.x 1, velocity.x 2 and d 1, the
                        // element moves 2 units a second, so after about half a second x passes 1,
                        // d becomes -1 and it heads back; an absolute x beyond 3 also reverses it.
                        if (Math.Abs(QuaroRio.Node_Position.GetPositionX(this) - orgPosition.x) > node.move.x || Math.Abs(QuaroRio.Node_Position.GetPositionX(this)) > 3.0f)
                        {
                            d = -d;
                            StopTweens();
                            Sequence(this.RotateBy(2f, -d * 180 * node.rotate.x, -d * 180 * node.rotate.y, -d * 180 * node.rotate.z),
                                     this.Loops(DG.Tweening.LoopType.Incremental));
                        }
                    }
                    if (!Mathf.Approximately(node.velocity.z, 0.0f))
                    {
                        QuaroRio.Node_Position.SetPositionZ(this, QuaroRio.Node_Position.GetPositionZ(this) + d * Time.deltaTime * node.velocity.z);

                        // The z leg has only the move.z limit, with no absolute bound like the 3.0
                        // used for x.
                        if (Math.Abs(QuaroRio.Node_Position.GetPositionZ(this) - orgPosition.z) > node.move.z)
                        {
                            d = -d;
                            StopTweens();
                            Sequence(this.RotateBy(2f, -d * 180 * node.rotate.x, -d * 180 * node.rotate.y, -d * 180 * node.rotate.z),
                                     this.Loops(DG.Tweening.LoopType.Incremental));
                        }
                    }
                }   

                
            }
        }
    }
}
