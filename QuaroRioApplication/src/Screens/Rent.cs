/*
 * Defines a screen with no behavior of its own: show and hide only call the base, and CustomShow
 * and CustomHide both return false.
 */
using UnityEngine;

using DG.Tweening;

using QuaroRio.Entities;
using QuaroRio.Application.Misc;

using QuaroRio.Application.Entities;
using QuaroRio.Application.Popups;

namespace QuaroRio.Application.Screens
{
    public partial class Rent : Screen
    {
        [Header("Rent references")]
        public Buttons buttons;
        public Texts texts;

        public override void OnShow()
        {
            base.OnShow();
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override bool CustomShow()
        {
            return false;
        }

        public override bool CustomHide()
        {
            return false;
        }
    }
}
