/*
 * Runs a daily promotion screen whose step, 1 to 7, is kept in Storage with a timestamp. OnShow
 * advances the step once every 24 hours, restarts it at 1 after 48 hours, and creates all seven
 * element nodes. CustomShow slides the background in from the right edge and hides the level
 * progress display. OnComplete, after a 3 second wait, nudges the background and brings in the
 * close button. OnClose hides the screen and then goes to the menu or back to prepare, depending
 * on the controller state.
 */
using System;

using UnityEngine;

using DG.Tweening;

using QuaroRio.Entities;
using QuaroRio.Application.Misc;

using QuaroRio.Application.Entities;
using QuaroRio.Application.Popups;

namespace QuaroRio.Application.Screens
{
    public partial class Promotion : Screen
    {
        [Serializable]
        public struct Buttons
        {
            public Button close;
        }

        [Header("Promotion references")]
        public Buttons buttons;
        public Texts texts;

        public Node background;
        public Node element1;
        public Node element2;
        public Node element3;
        public Node element4;
        public Node element5;
        public Node element6;
        public Node element7;

        /// <summary>
        /// Starts as the stored promotion.index and is advanced in OnShow; GetIndex exposes it.
        /// </summary>
        protected int index;

        protected override void OnCreate(){
            base.OnCreate();
        }

        protected override void OnDestroy(){
            base.OnDestroy();
        }

        public override void OnShow()
        {
            base.OnShow();

            index = Storage.GetInt("promotion.index");
            // When the 48-hour check also passes the step restarts at 1; when only the 24-hour
            // check passes it rises by one; otherwise the stored value is used unchanged. Both
            // branches stamp promotion.time with the current time. Example: stored 3 with 30 hours
            // elapsed gives 4.
            if (Times.HoursElapsedSince("promotion.time", 24)){
                if (Times.HoursElapsedSince("promotion.time", 48)){
                    Storage.SetInt("promotion.time", Times.Now());
                    index = 1;
                }else{
                    Storage.SetInt("promotion.time", Times.Now());
                    index++;
                }

                // The index cycles through 1 to 7. For example, a stored 7 becomes 8, which wraps
                // to 1, and 1 is stored.
                if (index >= 8){
                    index = 1;

                    Storage.SetInt("promotion.index", 1);
                    Storage.Save();
                }else{
                    Storage.SetInt("promotion.index", index);
                    Storage.Save();
                }
            }

            // All seven elements are created whatever the index is.
            element1.Create();
            element2.Create();
            element3.Create();
            element4.Create();
            element5.Create();
            element6.Create();
            element7.Create();
        }

        public override void OnHide()
        {
            base.OnHide();

            element1.Destroy();
            element2.Destroy();
            element3.Destroy();
            element4.Destroy();
            element5.Destroy();
            element6.Destroy();
            element7.Destroy();
        }

        public override bool CustomShow()
        {
            // Fades the shared environment background to full opacity as the promotion opens.
            controller.environment.background.Sequence(new []{
                controller.environment.background.Fade(0.5, 1)
            });

            Create();
            OnShow();

            background.Create();
            background.SetFade(1);
            // Starts one screen width to the right and slides to x 0 over 1 with an elastic ease.
            background.SetPosition(controller.GetWidth(), 0);

            background.Sequence(new []{
                background.Move(1, 0, 0, 0).SetEase(Ease.OutElastic, 0, 0.6f)
            });

            // The level progress display is hidden both on show and on hide.
            controller.counter.displayLevelProgress.Hide();

            return true;
        }

        public override bool CustomHide()
        {
            // Two tweens run in parallel: a 0.5 fade to 0, and a 1-long move to x -(height + 400),
            // for example -2320 with a height of 1920. Destroy and OnHide run only when the move
            // finishes.
            background.Spawn(new[]{
                background.Sequence(new []{
                    background.Fade(0.5, 0),
                }),

                background.Sequence(new []{
                    background.Move(1, 0, -(controller.GetHeight() + 400), 0).SetEase(Ease.OutElastic, 0, 0.6f),
                    background.Finish(()=>{
                        Destroy();
                        OnHide();
                    })
                })
            });

            // Disables the close button and stops its running tweens before it drops by 100 and
            // fades out, so its entry tween cannot override the exit.
            buttons.close.SetInteractions(false);
            buttons.close.StopTweens(false);

            buttons.close.Spawn(new[]{
                buttons.close.Sequence(new []{
                    buttons.close.MoveBy(0.2, 0, -100).SetEase(Ease.InElastic, 0, 0.6f),
                }),
                buttons.close.Sequence(new []{
                    buttons.close.Fade(0.2, 0).SetEase(Ease.InElastic, 0, 0.6f),
                })
            });

            controller.counter.displayLevelProgress.Hide();

            return true;
        }

        public virtual void OnComplete(){
            // Waits 3, then moves the background to x 100.
            background.Sequence(new []{
                background.Delay(3),
                background.Move(1, 0, 100, 0).SetEase(Ease.OutElastic, 0, 0.6f)
            });

            buttons.close.Create();
            buttons.close.SetFade(0);
            // Starts transparent at (0, 100) but is interactive at once. After 3.25, which is 0.25
            // after the background starts moving, it rises by 200 to y 300 and fades in.
            buttons.close.SetPosition(0, 100);
            buttons.close.SetInteractions(true);

            buttons.close.Spawn(new []{
                buttons.close.Sequence(new[]{
                    buttons.close.Delay(3.25),
                    buttons.close.MoveBy(0.6, 0, 200).SetEase(Ease.OutElastic, 0, 0.6f),
                }),
                buttons.close.Sequence(new[]{
                    buttons.close.Delay(3.25),
                    buttons.close.Fade(0.6, 1).SetEase(Ease.OutElastic, 0, 0.6f)
                })
            });
        }

        public virtual void OnClose(){
            Hide(()=>{
                // From NONE the controller goes to MENU; any other state hands off to
                // environment.OnGotoPrepare.
                switch (controller.p){
                    case Controller.State.NONE:{
                        controller.ChangeState(Controller.State.MENU);
                        break;
                    }

                    default:{
                        controller.environment.OnGotoPrepare();
                        break;
                    }
                }
            });
        }

        public virtual int GetIndex(){
            return index;
        }

        public virtual bool State(){
            // True once 24 hours have passed since promotion.time, which is the same check that
            // makes the next OnShow advance the index.
            return Times.HoursElapsedSince("promotion.time", 24);
        }
    }
}
