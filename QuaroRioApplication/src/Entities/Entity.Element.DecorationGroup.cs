/*
 * Spawns pooled elements laid out like this object's child transforms, then drives them on the
 * beat. OnStart records the template children, and BuildChildren picks one pool from the skin's
 * third decoration group and starts a staggered BuildElement coroutine per template. Each element
 * is either parented to the group or placed free in world space. On each beat the group turns 10
 * degrees in a random direction or pulses its height, and in play states it destroys itself once
 * it has no child transforms.
 */
using QuaroRio.Application.Level;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace QuaroRio.Application.Entities
{
    public class DecorationGroup : Element
    {
        public BeatActionType beatActionType;
        private Transform[] children;

        int d = 1;

        int[] shapeIndexes = { 1, 2, 3, 4, 5, 6, 7, 8 };

        protected override void OnStart()
        {
            base.OnStart();
            children = new Transform[transform.childCount];
            for (int i = 0; i < children.Length; i++)
            {
                children[i] = transform.GetChild(i);
            }
        }
        /// <summary>
        /// k delays each element by 0.01 seconds per index, so with three templates they appear at
        /// 0.01, 0.02 and 0.03 seconds.
        /// </summary>
        public IEnumerator BuildElement(Transform child, int k, Pool pool)
        {
            yield return new WaitForSeconds(0.01f * k);
            var element = (Element)pool.Create();
            element.transform.localRotation = child.transform.localRotation;
            // In group mode elements follow the group and beat unless beatActionType is NONE;
            // otherwise they are unparented, offset by the group's position, and the group itself
            // stops beating.
            if (node.isGroup)
            {
                element.SetParent(this);
                element.transform.localPosition = child.transform.localPosition;
                element.beat = beatActionType!=BeatActionType.NONE;
            }
            else
            {
                element.SetParent();
                element.transform.localPosition = child.transform.localPosition + Node_Position.GetPosition(this);
                this.beat = false;
            }
            if (node.scale != Vector3.zero)
            {
                element.SetScale(node.scale);
            }
            else
            {
                element.SetScale(child.transform.localScale);
            }
            // orgScale is taken after SetScale so later resets restore the size chosen here;
            // UpdateData then sets layer and colour from node.
            element.orgScale = element.transform.localScale;
            element.UpdateData(node);
        }
        public void BuildChildren(int randomIndex)
        {
            if (shapeIndexes.Length > 0)
            {
                // A node scale with equal x and y narrows the allowed indexes to 1, 2, 3 and 8;
                // the field itself is replaced, so the narrowing persists for later calls on this
                // group.
                if (node.scale != Vector3.zero && Mathf.Approximately(node.scale.y, node.scale.x))
                {
                    shapeIndexes = new int[] { 1, 2, 3, 8 };
                }
                int decorationSubIndex = randomIndex;
                if (Array.IndexOf(shapeIndexes, randomIndex) <= -1)
                {
                    decorationSubIndex = 1;
                }
                // A positive decorationSubIndex on the node overrides the random choice, passed to
                // Math.Range with 0 and the last pool index.
                if (node.decorationSubIndex > 0)
                {
                    decorationSubIndex = Math.Range(node.decorationSubIndex, 0, controller.elements.decorationSkin[0].decorationGroups[2].decorations.Count - 1);                    
                }
                var pool = controller.elements.decorationSkin[0].decorationGroups[2].decorations[decorationSubIndex];
                int i = 0;
                foreach (var child in children)
                {
                    StartCoroutine(BuildElement(child, ++i, pool));
                }
            }
        }
        public override void UpdateColor(Color color)
        {
            Node_Color.SetColor(this, color);
            // Each direct child Element applies its own UpdateColor override, so a child group
            // passes the colour on to its own elements.
            for (int i = 0; i < transform.childCount; i++)
            {
                Element element = transform.GetChild(i).GetComponent<Element>();
                if (element != null)
                {
                    element.UpdateColor(color);
                }
            }
        }
        public override void SetBeat(bool beat)
        {
            this.beat = beat;
        }
        protected override void OnBeat(Beat beat)
        {
            _OnBeat(beat);
        }
        /// <summary>
        /// Does not call base.LateUpdate, so Element's off-camera cleanup does not apply to groups,
        /// and removal relies on the group having no child transforms.
        /// </summary>
        protected override void LateUpdate()
        {
            if (controller.state == Controller.State.GAME ||
                controller.state == Controller.State.MENU ||
                controller.state == Controller.State.PREPARE)
            {
                if (transform.childCount == 0)
                {
                    Destroy();
                }
            }
        }
        
        private void _OnBeat(Beat beat)
        {
            if (controller.state == Controller.State.GAME ||
                controller.state == Controller.State.MENU ||
                controller.state == Controller.State.PREPARE)
            {
                // Reacts within the full generator distance ahead of the camera, twice the reach
                // used by Decoration.OnBeat.
                if (this.beat)

                    if (QuaroRio.Node_Position.GetPositionZ(this) < QuaroRio.Node_Position.GetPositionZ(controller.cameras.main) + controller.generator.distance)
                    {
                        switch (beatActionType)
                        {
                            case BeatActionType.ROTATION:
                                // With d at 1 and the flip taken, r becomes -10 degrees, turned
                                // over 0.25.
                                if (QuaroRio.Math.Probably(50))
                                {
                                    d = -d;
                                }
                                var r = 10 * d;
                                StopTweens();
                                Sequence(this.RotateBy(0.25f, 0, r, 0));
                                break;
                            case BeatActionType.SCALEY:
                                // Same capped pulse as Decoration, but the return Scale gets half
                                // of |y| as its first argument.
                                float scaleY = Math.Random(orgScale.y / 2, orgScale.y);
                                var y = (this.GetScaleY() + scaleY) - orgScale.y;
                                if ((this.GetScaleY() + scaleY) > orgScale.y * 1.5f)
                                {
                                    scaleY = (orgScale.y * 1.5f) - this.GetScaleY();
                                    y /= 2;
                                }
                                StopTweens();
                                Sequence(this.ScaleBy(0.15f, 0, scaleY, 0), this.Scale(Mathf.Abs(y) * 0.5f, orgScale.x, orgScale.y, orgScale.z));
                                break;
                        }
                    }
            }
        }


    }
}
