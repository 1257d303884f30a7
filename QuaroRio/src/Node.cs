/*
 * Gives scene objects a create/destroy pair that runs each side once and hands a pooled node back
 * to its pool by index. It also builds tweens on the node's own transform. Tween factories return
 * parts that Sequence chains and Spawn runs together. Absolute tweens capture their start value in
 * the first callback given to Tweener, not when they are built, while relative tweens add a delta
 * on each update. StopTweens and Node_Pause act on the DOTween tweens that target the transform,
 * so Destroy cancels the node's running animations.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace QuaroRio
{
    /// <summary>
    /// Base of every scene object: its create/destroy lifecycle, its tweens (durations in seconds)
    /// and its setters.
    /// </summary>
    public class Node : MonoBehaviour
    {
        /// <summary>
        /// References cached in Awake; either one is null when the GameObject lacks that component.
        /// </summary>
        [Serializable]
        public struct Components
        {
            public MeshRenderer meshRenderer;
            public Rigidbody rigidBody;
        }

        /// <summary>
        /// create marks a live node, so Create and Destroy each act only once per cycle; pool and
        /// index tell Destroy whether to hand the node back, and under which index.
        /// </summary>
        [Serializable]
        public struct States
        {
            public bool create;
            public bool pool;
            public int index;
        }

        [HideInInspector]
        public Components components;
        [HideInInspector]
        public States states;
        [HideInInspector]
        public Pool pool;

        protected virtual void Awake()
        {
            // Components are cached before OnStart, so subclass OnStart code can use them; a
            // Rigidbody added later is not seen.
            components.meshRenderer = GetComponent<MeshRenderer>();
            components.rigidBody = GetComponent<Rigidbody>();
            OnStart();
        }

        protected virtual void LateUpdate()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnCreate()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public Node Create(bool active = true)
        {
            // Does nothing on a node that is already created, so OnCreate runs once per
            // create/destroy cycle; active false creates the node hidden.
            if (!states.create)
            {
                gameObject.SetActive(active);
                states.create = true;
                OnCreate();
            }
            return this;
        }

        public void Destroy(bool active = false)
        {
            if (states.create)
            {
                states.create = false;
                // Tweens are killed before OnDestroy and before the GameObject is hidden, so no
                // animation keeps running on the deactivated node.
                StopTweens();
                OnDestroy();
                gameObject.SetActive(active);
                if (states.pool)
                {
                    pool.Destroy(states.index);
                }
            }
        }

        public Sequence Sequence(params Tween[] tweens)
        {
            // Tweens are appended to play one after another. Each tween with nonzero loops sets
            // the loops of the whole sequence, and the last one wins, so Sequence(MoveBy(1, 0, 2),
            // Loops()) repeats the move forever.
            Sequence sequence = new Sequence(transform);
            foreach (Tween tween in tweens)
            {
                sequence.Append(tween);
                if (tween.loops != 0)
                {
                    sequence.SetLoops(tween.loops, tween.loopType);
                }
            }
            return sequence;
        }

        public Sequence Spawn(params Tween[] tweens)
        {
            // Joined tweens all start together.
            Sequence sequence = new Sequence(transform);
            foreach (Tween tween in tweens)
            {
                sequence.Join(tween);
            }
            return sequence;
        }

        public Tween Delay(double duration)
        {
            // An empty tween that only takes time; it serves as a pause inside a Sequence.
            return new Tween(transform, (float)duration);
        }

        public Tween Finish(Action action)
        {
            // A zero-length tween whose onComplete runs the action, so Sequence(Delay(2),
            // Finish(a)) calls a after two seconds.
            return new Tween(transform, 0) { onComplete = action };
        }

        public Tween Loops(LoopType type = LoopType.Restart)
        {
            // A zero-length marker carrying endless loops (-1), which Sequence copies onto the
            // whole sequence.
            return new Tween(transform, 0).SetLoops(-1, type);
        }

        public Tween Move(double duration, double x, double y, double z = 0)
        {
            return To(duration, () => transform.localPosition, v => transform.localPosition = v, Vector(x, y, z));
        }

        public Tween MoveBy(double duration, double x, double y, double z = 0)
        {
            Vector3 by = Vector(x, y, z);
            return By(duration, f => transform.localPosition = transform.localPosition + by * f);
        }

        public Tween Scale(double duration, double scale)
        {
            return Scale(duration, scale, scale, scale);
        }

        public Tween Scale(double duration, double x, double y, double z)
        {
            return To(duration, () => transform.localScale, v => transform.localScale = v, Vector(x, y, z));
        }

        public Tween ScaleBy(double duration, double x, double y, double z)
        {
            Vector3 by = Vector(x, y, z);
            return By(duration, f => transform.localScale = transform.localScale + by * f);
        }

        public Tween RotateBy(double duration, double x, double y, double z)
        {
            Vector3 by = Vector(x, y, z);
            // Euler angles are in degrees; each update turns the node by its share of the total,
            // applied to the current rotation.
            return By(duration, f => transform.localRotation = transform.localRotation * Quaternion.Euler(by.x * f, by.y * f, by.z * f));
        }

        public Tween Fade(double duration, double alpha)
        {
            float from = 0;
            // from is set in the first callback, so the fade starts from the alpha the node has
            // then. Going from 1 to alpha 0, t 0.25 gives 0.75.
            return new Tweener(transform, (float)duration, () => from = Node_Color.GetColor(this).a, t => SetFade(from + ((float)alpha - from) * t));
        }

        public Tween Color(double duration, double r, double g, double b, double a)
        {
            Color from = default(Color);
            Color to = new Color((float)r, (float)g, (float)b, (float)a);
            // Color.Lerp clamps t to the range 0 to 1.
            return new Tweener(transform, (float)duration, () => from = Node_Color.GetColor(this), t => Node_Color.SetColor(this, UnityEngine.Color.Lerp(from, to, t)));
        }

        public void StopTweens(bool complete = false)
        {
            // With complete true, the tweens jump to their end values before they are killed.
            transform.DOKill(complete);
        }

        private Tween To(double duration, Func<Vector3> get, Action<Vector3> set, Vector3 to)
        {
            Vector3 from = Vector3.zero;
            // Start value is captured the same deferred way as in Fade: at t 0.5, going from
            // (0,0,0) to (4,0,0) sets (2,0,0).
            return new Tweener(transform, (float)duration, () => from = get(), t => set(from + (to - from) * t));
        }

        // A relative tween adds only its own change each frame, so it leaves other changes alone.
        private Tween By(double duration, Action<float> step)
        {
            float done = 0;
            // done is reset in the first callback, so a replayed tween counts from 0 again.
            return new Tweener(transform, (float)duration, () => done = 0, t =>
            {
                // Updates at t 0.25, 0.6 and 1 give steps of 0.25, 0.35 and 0.4, which add up to
                // exactly 1, the full change.
                step(t - done);
                done = t;
            });
        }

        private static Vector3 Vector(double x, double y, double z)
        {
            return new Vector3((float)x, (float)y, (float)z);
        }

        public void SetScale(double scale)
        {
            transform.localScale = Vector(scale, scale, scale);
        }

        public void SetFade(double alpha)
        {
            // Keeps the colour's RGB and replaces only alpha.
            Color color = Node_Color.GetColor(this);
            color.a = (float)alpha;
            Node_Color.SetColor(this, color);
        }

        public void SetColor(double r, double g, double b, double a)
        {
            Node_Color.SetColor(this, new Color((float)r, (float)g, (float)b, (float)a));
        }

        public void SetPosition(double x, double y)
        {
            // Sets x and y in local space and keeps the current local z.
            transform.localPosition = Vector(x, y, transform.localPosition.z);
        }

        public Vector3 GetPosition()
        {
            // Returns the world position, whereas SetPosition writes the local position.
            return transform.position;
        }

        public Node GetParent()
        {
            // Null when there is no parent, or when the parent has no Node component.
            return transform.parent == null ? null : transform.parent.GetComponent<Node>();
        }

        public void SetParent(Node parent = null)
        {
            // Null moves the node to the scene root; Transform.SetParent keeps the world position
            // by default.
            transform.SetParent(parent == null ? null : parent.transform);
        }

        public float GetScaleX()
        {
            return transform.localScale.x;
        }

        public float GetScaleY()
        {
            return transform.localScale.y;
        }
    }
}
