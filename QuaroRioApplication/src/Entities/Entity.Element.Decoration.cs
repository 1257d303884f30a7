/*
 * A level element built as a dynamic physics body that pulses its size on the music beat. OnCreate
 * resets it, restores its scale, and enables gravity, collision and the first child's collider.
 * OnBeat acts only for beating decorations near the camera while the controller is in GAME, MENU
 * or PREPARE and the node is created. The axis comes from node.beatType, and each pulse grows by a
 * random share of the original size, capped at 1.5 times it, then scales back to orgScale.
 */
using QuaroRio.Application.Level;
using QuaroRio.Config;
using UnityEngine;

namespace QuaroRio.Application.Entities
{
    public class Decoration : Element
    {
        protected Node child;
        /// <summary>
        /// Caches the first child's Node, whose mesh renderer OnCreate adjusts, so a decoration
        /// with a rigidbody needs at least one child.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            if (transform.childCount > 0)
            {
                child = transform.GetChild(0).GetComponent<Node>();
            }
        }
        protected override void OnCreate()
        {
            base.OnCreate();
            Reset();
            // Turns the body into a dynamic object under gravity with continuous collision
            // detection; the collider taken from the first child is switched back on because
            // Element.Reset disabled it.
            if (components.rigidBody)
            {
                components.rigidBody.transform.localScale = orgScale;
                components.rigidBody.isKinematic = true;
                components.rigidBody.useGravity = false;
                components.rigidBody.maxDepenetrationVelocity = 1.0f;
                components.rigidBody.mass = 1.0f;
                components.rigidBody.drag = 0.0f;
                components.rigidBody.angularDrag = 0.05f;
                components.rigidBody.interpolation = RigidbodyInterpolation.None;
                components.rigidBody.collisionDetectionMode = CollisionDetectionMode.Continuous;
                components.rigidBody.useGravity = true;
                components.rigidBody.isKinematic = false;
                if (collider)
                {
                    collider.enabled = true;
                }
                if (child.components.meshRenderer)
                {
                    child.components.meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                    child.components.meshRenderer.receiveShadows = false;
                    child.components.meshRenderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
                    child.components.meshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
                }
            }
        }
        protected override void OnBeat(Beat beat)
        {
            // Acts only when beating is enabled and the decoration's z is less than the camera's z
            // plus half the generator distance; with the camera at z 10 and distance 40, only
            // decorations below z 30 react.
            if (gameObject.activeInHierarchy && this.beat)

                if (QuaroRio.Node_Position.GetPositionZ(this) < QuaroRio.Node_Position.GetPositionZ(controller.cameras.main) + controller.generator.distance / 2)
                {
                    // Running tweens are stopped before the state check, so a beat ends them even
                    // in states that start no new pulse.
                    StopTweens();
                    if (controller.state == Controller.State.GAME ||
                        controller.state == Controller.State.MENU ||
                        controller.state == Controller.State.PREPARE)
                    {
                        if (states.create)
                        {
                            switch (node.beatType)
                            {
                                case BeatType.SCALE_Y:
                                    // Worked case with original and current height 1: a draw of
                                    // 0.8 gives y 0.8, but 1.8 passes the 1.5 cap, so the step
                                    // becomes 0.5 and y drops to 0.4. The pulse grows by the step
                                    // over 0.15, then the second Scale, whose first argument is
                                    // |y|, returns to orgScale.
                                    float scaleY = Math.Random(orgScale.y / 2, orgScale.y);
                                    var y = (this.GetScaleY() + scaleY) - orgScale.y;
                                    if ((this.GetScaleY() + scaleY) > orgScale.y * 1.5f)
                                    {
                                        scaleY = (orgScale.y * 1.5f) - this.GetScaleY();
                                        y /= 2;
                                    }
                                    Sequence(this.ScaleBy(0.15f, 0, scaleY, 0), this.Scale(Mathf.Abs(y), orgScale.x, orgScale.y, orgScale.z));
                                    break;
                                case BeatType.SCALE_X:
                                    float scaleX = Math.Random(orgScale.x / 2, orgScale.x);
                                    var x = (this.GetScaleX() + scaleX) - orgScale.x;
                                    if ((this.GetScaleX() + scaleX) > orgScale.x * 1.5f)
                                    {
                                        scaleX = (orgScale.x * 1.5f) - this.GetScaleX();
                                        x /= 2;
                                    }
                                    Sequence(this.ScaleBy(0.15f, scaleX, 0, 0), this.Scale(Mathf.Abs(x), orgScale.x, orgScale.y, orgScale.z));
                                    break;
                                case BeatType.SCALE_XY:
                                    // Uses the x values for both axes, so the y growth matches the
                                    // x growth regardless of the original height.
                                    float scaleXY = Math.Random(orgScale.x / 2, orgScale.x);
                                    var xy = (this.GetScaleX() + scaleXY) - orgScale.x;
                                    if ((this.GetScaleX() + scaleXY) > orgScale.x * 1.5f)
                                    {
                                        scaleXY = (orgScale.x * 1.5f) - this.GetScaleX();
                                        xy /= 2;
                                    }
                                    Sequence(this.ScaleBy(0.15f, scaleXY, scaleXY, 0), this.Scale(Mathf.Abs(xy), orgScale.x, orgScale.y, orgScale.z));
                                    break;
                            }
                        }
                    }
                }
        }
        protected override void OnSubBeat(Beat beat, int count)
        {
        }
    }
}
