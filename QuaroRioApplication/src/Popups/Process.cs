/*
 * Show creates the popup and wraps done in answer, which destroys the popup before passing the
 * bool on. Depending on type, answer goes to Services.SignIn, to Purchases.Buy with product, or to
 * Purchases.Restore.
 */
using System;
using QuaroRio.Application.Entities;
using QuaroRio.Platform;

namespace QuaroRio.Application.Popups
{
    /// <summary>
    /// Shows itself while it asks a platform service, then hides and hands on the answer.
    /// </summary>
    public class Process : Entity
    {
        public enum Type { SERVICES, PURCHASE, PURCHASE_RESTORE }

        /// <summary>
        /// product is read only for PURCHASE.
        /// </summary>
        public void Show(Type type, Action<bool> done, string product = null)
        {
            Create();
            Action<bool> answer = state =>
            {
                Destroy();
                done(state);
            };
            switch (type)
            {
                case Type.SERVICES:
                    Services.SignIn(answer);
                    break;
                case Type.PURCHASE:
                    Purchases.Buy(product, answer);
                    break;
                case Type.PURCHASE_RESTORE:
                    Purchases.Restore(answer);
                    break;
            }
        }
    }
}
