using System;
using QuaroRio.Application.Entities;

namespace QuaroRio.Application
{
    /// <summary>
    /// Base of the screens. A screen whose CustomShow or CustomHide returns false is created and
    /// shown, or hidden and destroyed, here.
    /// </summary>
    public class Screen : Entity
    {
        public virtual void OnShow()
        {
        }

        public virtual void OnHide()
        {
        }

        public virtual bool CustomShow()
        {
            return false;
        }

        public virtual bool CustomHide()
        {
            return false;
        }

        public void Show(Action done = null)
        {
            if (!CustomShow())
            {
                Create();
                OnShow();
            }
            done?.Invoke();
        }

        public void Hide(Action done = null)
        {
            if (!CustomHide())
            {
                OnHide();
                Destroy();
            }
            done?.Invoke();
        }
    }
}
