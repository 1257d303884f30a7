using System;
using UnityEngine;

namespace QuaroRio.Entities
{
    /// <summary>
    /// A tap runs the bound handler only while interactions are on.
    /// </summary>
    public class Button : Node
    {
        public Action handler;
        [SerializeField]
        protected bool interactions = true;

        public void SetInteractions(bool interactions)
        {
            this.interactions = interactions;
        }

        public virtual void Click()
        {
            if (interactions)
            {
                handler?.Invoke();
            }
        }
    }
}
