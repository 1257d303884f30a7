/*
 * Base for pooled level elements. OnStart, called from Awake, records the local position, rotation
 * and scale and disables the first child's collider, and Reset restores that state on every
 * OnCreate. UpdateData stores the line node and sets layer and colour from its decorationType.
 * LateUpdate destroys elements that fall behind, below or beside the camera.
 */
using UnityEngine;
using QuaroRio.Application.Level;
using System;
namespace QuaroRio.Application.Entities
{
    public class Element : Entity
    {
        [Header("Element references")]
        public LineNode node;
        public bool group;
        public Vector3 orgScale;
        public Vector3 orgPosition;
        public Quaternion orgRotation;
        public bool beat;
        public Collider collider;
        /// <summary>
        /// Calls OnStart itself after caching the renderer and rigidbody, so recorded transforms
        /// and the controller are set before the first OnCreate.
        /// </summary>
        protected override void Awake()
        {
            components.meshRenderer = GetComponent<MeshRenderer>();
            components.rigidBody = GetComponent<Rigidbody>();
            OnStart();
        }
        protected override void OnStart()
        {
            base.OnStart();
            orgPosition = transform.localPosition;
            orgRotation = transform.localRotation;
            orgScale = transform.localScale;
            if (transform.childCount > 0)
            {
                collider = transform.GetChild(0).GetComponent<Collider>();
            }
            if (collider)
            {
                collider.enabled = false;
            }
            beat = false;
        }
        protected override void OnCreate()
        {
            base.OnCreate();
            Reset();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            beat = false;
        }

        public virtual void SetBeat(bool beat)
        {
            this.beat = beat;
        }
        public void UpdateData(LineNode node)
        {
            this.node = node;
            // Type 0 makes the element friendly in the ball colour and 1 makes it an enemy, which
            // Character treats as fatal. Type 2 picks enemy when Math.Probably(50) holds and
            // friendly otherwise. Other values leave layer and colour unchanged.
            switch (node.decorationType)
            {
                case 0:
                    UpdateLayer(LayerMask.NameToLayer("FRIEND"));
                    UpdateColor(controller.environment.GetColorSkin().ball);
                    break;
                case 1:
                    UpdateLayer(LayerMask.NameToLayer("ENEMY"));
                    UpdateColor(controller.environment.GetColorSkin().enemy);
                    break;
                case 2:
                    if (QuaroRio.Math.Probably(50))
                    {
                        UpdateLayer(LayerMask.NameToLayer("ENEMY"));
                        UpdateColor(controller.environment.GetColorSkin().enemy);
                    }
                    else
                    {
                        UpdateLayer(LayerMask.NameToLayer("FRIEND"));
                        UpdateColor(controller.environment.GetColorSkin().ball);
                    }
                    break;
            }
        }
        public void UpdateMass()
        {
            if (components.rigidBody)
            {
                // Scales mass by the larger of the x and y scale, only when that is at least 1.
                // Each call multiplies the current mass, so mass 1 at scale 2 becomes 2, then 4 if
                // called again.
                float max = this.GetScaleY();
                if (max < this.GetScaleX())
                {
                    max = this.GetScaleX();
                }
                if (max >= 1)
                {
                    components.rigidBody.mass = components.rigidBody.mass * max;
                }
            }
        }
        public void SetScale(Vector3 scale)
        {
            transform.localScale = scale;
            UpdateMass();
        }
        public void Reset()
        {
            if (collider)
            {
                collider.enabled = false;
            }
            // Local transforms are restored first, then the world position is set to the origin,
            // which overrides the restored local position.
            transform.localScale = orgScale;
            transform.localPosition = orgPosition;
            transform.localRotation = orgRotation;
            transform.position = Vector3.zero;
            this.SetParent();
            Node_Physics.ResetVelocity(this);
            beat = false;
            StopTweens();
            this.UpdateColor("#CBCBCB");
        }
        protected override void LateUpdate()
        {
            base.LateUpdate();
            if (controller.state != Controller.State.MENU)
            {
                // z is how far the camera is ahead: with the camera at z 20 and the element at 15,
                // 5 exceeds 4 and it is destroyed. Falling below y -10 or drifting more than 10
                // units sideways also removes it.
                var z = QuaroRio.Node_Position.GetPositionZ(controller.cameras.main) - transform.position.z;
                var x = QuaroRio.Node_Position.GetPositionX(controller.cameras.main) - transform.position.x;
                if (z > 4.0f || QuaroRio.Node_Position.GetPositionY(this) < -10.0f || Math.Abs(x) > 10.0f)
                {
                    Destroy();
                }
            }
        }
    }
}
