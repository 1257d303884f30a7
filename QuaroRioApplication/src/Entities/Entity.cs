/*
 * Gives every scene entity the shared controller and the beat events. OnStart and OnCreate fetch
 * Controller.Instance, OnCreate adds OnBeat and OnSubBeat to EventManager and OnDestroy removes
 * them, and subclasses override those two hooks to react. The colour and layer helpers update this
 * node and its direct children. LateUpdate2 keeps a short history of positions and recovers from
 * NaN positions.
 */
using QuaroRio.Application.Level;
using System.Collections.Generic;
using UnityEngine;

namespace QuaroRio.Application.Entities
{
    /// <summary>
    /// Base for scene objects; subscribes to the beat events while it is created.
    /// </summary>
    public class Entity : Node
    {
        [Header("Entity references")]
        [HideInInspector]
        public Controller controller;
        protected override void OnStart()
        {
            base.OnStart();
            this.controller = Controller.Instance;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventManager.beat -= OnBeat;
            EventManager.subBeat -= OnSubBeat;
        }
        protected override void OnCreate()
        {
            base.OnCreate();
            this.controller = Controller.Instance;
            // Subscribing in OnCreate and unsubscribing in OnDestroy stay paired, so each use of a
            // pooled object subscribes once and each recycle unsubscribes.
            EventManager.beat += OnBeat;
            EventManager.subBeat += OnSubBeat;
        }
        protected virtual void OnBeat(Beat beat) { }
        protected virtual void OnSubBeat(Beat beat, int count) { }

        /// <summary>
        /// Colours this node, then every material on each direct child's renderer; grandchildren
        /// are not visited. Reading Renderer.materials gives the renderer its own material
        /// instances, so other objects sharing the material keep their colour.
        /// </summary>
        public virtual void UpdateColor(Color color)
        {
            Node_Color.SetColor(this, color);
            for (int i = 0; i < transform.childCount; i++)
            {
                Node child = transform.GetChild(i).GetComponent<Node>();
                
                if (child != null)
                {
                    if (child.components.meshRenderer!=null )
                    {
                        foreach (Material mat in child.components.meshRenderer.materials)
                        {
                            Material_Color.SetColor(mat, color);
                        }
                    }
                }
            }
        }

        private List<Vector3> recordedPositions = new List<Vector3>();
        private Vector3 lastRecordedPosition;
        /// <summary>
        /// The string is converted with ToColor once per material; Element.Reset, for one, passes a
        /// hex colour string.
        /// </summary>
        public virtual void UpdateColor(string color)
        {
            Node_Color.SetColor(this, color);
            for (int i = 0; i < transform.childCount; i++)
            {
                Node child = transform.GetChild(i).GetComponent<Node>();
                if (child!=null)
                {
                    if (child.components.meshRenderer!=null)
                    {
                        foreach (Material mat in child.components.meshRenderer.materials)
                        {
                            Material_Color.SetColor(mat, color.ToColor());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only this object and its direct children change layer. Element's collider sits on its
        /// first child, so this pass puts that collider on the chosen layer, which Character's
        /// ENEMY test reads.
        /// </summary>
        public virtual void UpdateLayer(int layer)
        {
            this.gameObject.layer = layer;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child != null)
                {
                    child.gameObject.layer = layer;
                }
            }
        }
        protected void LateUpdate2()
        {
            if (gameObject.activeInHierarchy)
            {
                if (components.rigidBody)
                {
                    // A NaN coordinate means the body's state is unusable, so velocity and spin
                    // are cleared, the object returns to the last good world position, and nothing
                    // is recorded this frame.
                    if (float.IsNaN(transform.position.x) ||
                        float.IsNaN(transform.position.y) ||
                        float.IsNaN(transform.position.z))
                    {
                        components.rigidBody.velocity = Vector3.zero;
                        components.rigidBody.angularVelocity = Vector3.zero;
                        components.rigidBody.transform.position = lastRecordedPosition;
                        Node_Position.SetPosition(this, lastRecordedPosition);
                        return;
                    }
                    lastRecordedPosition = transform.position;
                    if (recordedPositions.Count == 0)
                    {
                        recordedPositions.Add(transform.localPosition);
                        lastRecordedPosition = transform.position;
                        return;
                    }
                    // Only a changed local position is appended, so a still object adds nothing;
                    // the list keeps the latest 20 and drops the oldest when a 21st arrives.
                    if (!Mathf.Approximately(transform.localPosition.x, recordedPositions[recordedPositions.Count - 1].x) ||
                        !Mathf.Approximately(transform.localPosition.y, recordedPositions[recordedPositions.Count - 1].y) ||
                        !Mathf.Approximately(transform.localPosition.z, recordedPositions[recordedPositions.Count - 1].z))
                    {
                        recordedPositions.Add(transform.localPosition);
                    }
                    if (recordedPositions.Count > 20)
                    {
                        recordedPositions.RemoveAt(0);
                    }                    
                }                
            }

        }
    }
}
