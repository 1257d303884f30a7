/*
 * Keeps a reusable set of Node instances cloned from one prefab reference, so nodes are handed out
 * and returned instead of being instantiated each time. Slots 0 through parameters.index hold the
 * nodes in use, and later slots hold idle spares. Create takes the next spare and only
 * instantiates when none is left. Destroy swaps the returned node behind the in-use range. Each
 * node stores its own slot through Node_Pool.SetPoolIndex, and that value must be kept equal to
 * its list position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuaroRio
{
    public class Pool : MonoBehaviour
    {
        [Header("Pool references")]
        [SerializeField] protected GameObject reference;

        // The primary purpose of this parameter class is to block access through other classes.
        protected class Parameters
        {
            public int count;
            /// <summary>
            /// Number of nodes instantiated so far, which equals elements.Count.
            /// </summary>
            public int capacity;
            /// <summary>
            /// Slot of the last node in use; -1 means no node is in use.
            /// </summary>
            public int index = -1;
        }

        // The parameters are accessible through the class.
        protected Parameters parameters = new Parameters();
        protected List<Node> elements = new List<Node>();

        public Node Create()
        {
            parameters.index++;
            parameters.count++;

            // With capacity 3 and index moving from 2 to 3, no spare exists, so one is
            // instantiated at slot 3.
            if (parameters.index >= parameters.capacity)
            {
                CreateElement();
            }

            return Element().Create(true);
        }

        public void Destroy(int index)
        {
            if (parameters.index >= 0)
            {
                // With index 2, Destroy(0) moves the node from slot 2 into slot 0 and the freed
                // node into slot 2; the in-use range then shrinks to slots 0 and 1.
                Swap(index, parameters.index);

                Node_Pool.SetPoolIndex(Element(index), index);
                Node_Pool.SetPoolIndex(Element(parameters.index), parameters.index);

                parameters.count--;
                parameters.index--;
            }
        }

        public void CreateElement()
        {
            Node node = Instantiate(reference, Vector3.zero, Quaternion.identity).GetComponent<Node>();

            elements.Add(node);
            // The new node's pool index is its list position, since capacity equals elements.Count
            // before the increment.
            Node_Pool.SetPoolIndex(node, parameters.capacity);
            node.states.pool = true;
            node.pool = this;

            parameters.capacity++;
        }

        public void DestroyElement()
        {

        }

        public Node Element()
        {
            return Element(parameters.index);
        }

        public Node Element(int index)
        {
            return elements[index];
        }

        public int Count()
        {
            return parameters.count;
        }

        public List<Node> GetElements()
        {
            return elements;
        }

        public GameObject GetReference()
        {
            return reference;
        }

        public void Clear()
        {
            foreach (Node e in elements)
            {
                // Only nodes currently in use are destroyed; the pool flag is cleared during the
                // call and set again afterwards.
                if (e.states.create)
                {
                    e.states.pool = false;
                    e.Destroy(false);
                    e.states.pool = true;
                    parameters.index--;
                }
            }

            parameters.count = 0;
        }

        protected void Swap(int index1, int index2)
        {
            Node temp = elements[index1];
            elements[index1] = elements[index2];
            elements[index2] = temp;
        }

        public virtual void Pause()
        {
            foreach (Node e in elements)
            {
                if (e.states.create)
                {
                    Node_Pause.Pause(e);
                }
            }
        }

        public virtual void Resume()
        {
            foreach (Node e in elements)
            {
                if (e.states.create)
                {
                    Node_Pause.Resume(e);
                }
            }
        }
    }
}
