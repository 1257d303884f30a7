/*
 * Runs the main menu, which builds itself directly in CustomShow with no entry tween. OnShow
 * pulses an update badge in scale and color while a storage flag is unset. Navigation buttons call
 * Hide and, from its callback, switch the controller to PREPARE, STORE or MORE. OnStore can first
 * save a tab index for the store to read. Review and social buttons open external pages through
 * Media and leave the menu in place.
 */
using UnityEngine;

using DG.Tweening;

using Beebyte.Obfuscator;

using QuaroRio.Platform;

using QuaroRio.Application.Entities;
using QuaroRio.Application.Misc;
using QuaroRio.Application.Misc.Buttons;

using QuaroRio.Audio;
using QuaroRio.Entities;

namespace QuaroRio.Application.Screens
{
    public partial class Menu : Screen
    {
        [Header("Menu references")]
        public Buttons buttons;
        public Texts texts;

        [Header("Menu references")]
        public Node name;
        public Node update;
        public Node currency;

        public override void OnShow()
        {
            base.OnShow();

            // Check update
            if (!Storage.GetBool("update.store.1.1")){
                update.Create();
                update.SetScale(0);
                // Starts red so the looping color sequence below alternates between white and this
                // red.
                update.SetColor(1, 0, 0, 1);

                // After 0.5 the badge grows to scale 1. Two looping sequences then run side by
                // side: one pulses scale between 1 and 1.1 three times, the other flashes white
                // and red three times, and both wait 2 before repeating.
                update.Sequence(new[]{
                    update.Delay(0.5),
                    update.Scale(0.2, 1),
                    update.Finish(()=>{
                        update.Spawn(new[]{
                            update.Sequence(new[]{
                                update.Scale(0.1, 1.1),
                                update.Scale(0.1, 1),
                                update.Scale(0.1, 1.1),
                                update.Scale(0.1, 1),
                                update.Scale(0.1, 1.1),
                                update.Scale(0.1, 1),
                                update.Delay(2),
                                update.Loops()
                            }),
                            update.Sequence(new[]{
                                update.Color(0.1, 1, 1, 1, 1),
                                update.Color(0.1, 1, 0, 0, 1),
                                update.Color(0.1, 1, 1, 1, 1),
                                update.Color(0.1, 1, 0, 0, 1),
                                update.Color(0.1, 1, 1, 1, 1),
                                update.Color(0.1, 1, 0, 0, 1),
                                update.Delay(2),
                                update.Loops()
                            })
                        });
                    })
                });
            }

            // Set button
            switch (controller.p){
                case Controller.State.NONE:
                case Controller.State.GAME:
                case Controller.State.PROMOTION:
                    Sequence(new []{
                        Finish(()=>{}),                        
                    });
                    break;
            }
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override bool CustomShow()
        {
            // Creates and shows the menu at once and returns true, with no entry animation.
            Create();
            OnShow();

            return true;
        }

        /// <summary>
        /// Not an override, so it runs only when called by this name: it waits 0.5, then calls
        /// OnHide and Destroy, and returns false.
        /// </summary>
        public bool CustomHide2()
        {
            Sequence(new []{
                Delay(0.5f),
                Finish(()=>{
                    OnHide();
                    Destroy();
                })
            });

            return false;
        }

        public virtual void OnStart(){
            // The state change is passed as Hide's callback, not run immediately.
            Hide(()=>{
                controller.ChangeState(Controller.State.PREPARE);
            });
        }

        [SkipRename]
        public virtual void OnRate(){
            Media.OpenReview();
        }

        public virtual void OnSong() {
            // Opens the store on tab 2.
            OnStore(2);
        }

        public virtual void OnStore(int index=0) {
            Hide(()=>{
                // Index 0, the default, leaves the stored tab.index untouched; any other value
                // overwrites it before the controller moves to STORE.
                if (index != 0){
                    Storage.SetInt("tab.index", index);
                }

                controller.ChangeState(Controller.State.STORE);
            });
        }

        [SkipRename]
        public virtual void OnMore() {
            Hide(()=>{
                controller.ChangeState(Controller.State.MORE);
            });
        }

        [SkipRename]
        public virtual void OnFacebook() {
            Media.OpenPublisherFacebook();
        }

        [SkipRename]
        public virtual void OnTwitter() {
            Media.OpenPublisherTwitter();
        }

        [SkipRename]
        public virtual void OnInstagram() {
            Media.OpenPublisherInstagram();
        }
    }
}
