/*
 * Runs the settings screen: CustomShow fades in a background and only calls OnShow when that fade
 * ends, while a decoration, the title and the close button drop in with elastic eases.
 * UpdateButtons, called during CustomShow, matches the ad button and the sound, music and
 * vibration switches to the global Ad, Sound, Music and Vibration states, and creates the
 * vibration controls only on devices that support vibration. Purchase, restore and services go
 * through the process popup, whose callback reports success; failure shakes the button that was
 * pressed. CustomHide fades the background out before destroying the screen and calling OnHide.
 */
using System;
using System.Text;

using UnityEngine;

using DG.Tweening;

using QuaroRio.Application.Entities;
using QuaroRio.Application.Misc;
using QuaroRio.Application.Misc.Buttons;
using QuaroRio.Application.Popups;

using QuaroRio.Platform;

using QuaroRio.Audio;
using QuaroRio.Entities;

namespace QuaroRio.Application.Screens
{
    public class More : Screen
    {
        /// <summary>
        /// Serializable so the inspector can assign every button and switch.
        /// </summary>
        [System.Serializable]
        public struct Buttons
        {
            public Button facebook;
            public Button twitter;
            public Button instagram;
            public Button services;
            public Button restore;
            public Button ad;
            public Button rate;
            public Button close;
            public Switch sound;
            public Switch music;
            public Switch vibration;
        }

        [System.Serializable]
        public struct Texts
        {
            public Text title;
            public Text sound;
            public Text music;
            public Text vibration;
        }

        [Header("More references")]
        public Buttons buttons;
        public Texts texts;

        [Header("More references")]
        public Node decoration1;
        public Node decoration2;
        public Node decoration3;
        public Node background;
        public Node application;

        public override void OnShow()
        {
            base.OnShow();
        }

        public override void OnHide()
        {
            base.OnHide();

            // Only these nodes are destroyed here; CustomHide has already destroyed the screen
            // itself before OnHide runs.
            buttons.facebook.Destroy();
            buttons.twitter.Destroy();
            buttons.instagram.Destroy();
            application.Destroy();
        }

        public override bool CustomShow()
        {
            Create();

            background.Create();
            // Starts transparent, and OnShow runs only after the 0.2 fade-in finishes, which is
            // after the other elements have started moving.
            background.SetFade(0);

            background.Sequence(new []{
                background.Fade(0.2, 1),
                background.Finish(()=>{
                    OnShow();
                })
            });

            // Decoration 1
            {
                decoration1.Create();
                // Starts at y 400 and slides to (0, 90).
                decoration1.SetPosition(0, 400);

                decoration1.Sequence(new[]{
                    decoration1.Move(0.6, 0, 90, 0).SetEase(Ease.OutElastic, 0, 0.6f)
                });
            }

            // Title
            {
                texts.title.Create();
                // Drops by 245 from y 90, ending at y -155.
                texts.title.SetPosition(0, 90);

                texts.title.Sequence(new[]{
                    texts.title.MoveBy(0.6, 0, -245).SetEase(Ease.OutElastic, 0, 0.6f)
                });
            }

            // Close button
            {
                buttons.close.Create();
                // Same 245 drop as the title, from (110, 90) to (110, -155), so the two move
                // together. Interactions are turned on only when the move ends.
                buttons.close.SetPosition(110, 90);

                buttons.close.Sequence(new[]{
                    buttons.close.MoveBy(0.6, 0, -245).SetEase(Ease.OutElastic, 0, 0.6f),
                    buttons.close.Finish(()=>{
                        buttons.close.SetInteractions(true);
                    })
                });
            }

            // Runs synchronously, before OnShow, so the switches already show the right states
            // while the screen animates in.
            UpdateButtons();

            return true;
        }

        public override bool CustomHide()
        {
            // Fades out over 0.1, then destroys the screen and calls OnHide.
            background.Sequence(new []{
                background.Fade(0.1, 0),
                background.Finish(()=>{
                    Destroy();
                    OnHide();
                })
            });

            return true;
        }

        public virtual void OnClose(){
            Hide(()=>{
                // Closing returns the controller to the NONE state after Hide completes.
                controller.ChangeState(Controller.State.NONE);
            });      
        }

        public virtual void OnFacebook(){
            Media.OpenFacebook();
        }

        public virtual void OnTwitter(){
            Media.OpenTwitter();
        }

        public virtual void OnInstagram(){
            Media.OpenInstagram();
        }

        public virtual void OnSound(){
            Sound.ChangeState();
        }

        public virtual void OnMusic(){
            Music.ChangeState();
        }

        public virtual void OnVibration(){
            Vibration.ChangeState();

            // After the toggle, enabling vibration plays a hard pulse immediately and a weak one
            // 0.1 later as feedback; disabling plays nothing.
            if (Vibration.state == Vibration.State.ENABLE){
                controller.Sequence(new[]{
                    controller.Delay(0),
                    controller.Finish(()=>{
                        Vibration.Vibrate(Vibration.Style.HARD);
                    }),
                    controller.Delay(0.1),
                    controller.Finish(()=>{
                        Vibration.Vibrate(Vibration.Style.WEAK);
                    })
                });
            }
        }

        public virtual void OnServices(){
            controller.popups.process.Show(Process.Type.SERVICES, (state)=>{
                if (!state){
                    // On failure the button shakes by +10, -20, +20 and -10 on x; the moves add up
                    // to 0, so it ends where it started.
                    buttons.services.Sequence(new[]{
                        buttons.services.MoveBy(0.1, 10, 0).SetEase(Ease.InSine),
                        buttons.services.MoveBy(0.1, -20, 0).SetEase(Ease.InSine),
                        buttons.services.MoveBy(0.1, 20, 0).SetEase(Ease.InSine),
                        buttons.services.MoveBy(0.1, -10, 0).SetEase(Ease.InSine),
                    });
                }
            });
        }

        public virtual void OnRestore(){
            controller.popups.process.Show(Process.Type.PURCHASE_RESTORE, (state)=>{
                if (state){
                    // Activar ads
                    Ad.Enable();
                    UpdateAd();
                }else{
                    buttons.restore.Sequence(new[]{
                        buttons.restore.MoveBy(0.1, 10, 0).SetEase(Ease.InSine),
                        buttons.restore.MoveBy(0.1, -20, 0).SetEase(Ease.InSine),
                        buttons.restore.MoveBy(0.1, 20, 0).SetEase(Ease.InSine),
                        buttons.restore.MoveBy(0.1, -10, 0).SetEase(Ease.InSine),
                    });
                }
            });
        }

        public virtual void OnAd(){
            // On success ads are disabled and UpdateAd greys out and locks this button; on failure
            // it shakes like the services button.
            controller.popups.process.Show(Process.Type.PURCHASE, (state)=>{
                if (state){
                    // Desactivar ads
                    Ad.Disable();
                    UpdateAd();
                }else{
                    buttons.ad.Sequence(new[]{
                        buttons.ad.MoveBy(0.1, 10, 0).SetEase(Ease.InSine),
                        buttons.ad.MoveBy(0.1, -20, 0).SetEase(Ease.InSine),
                        buttons.ad.MoveBy(0.1, 20, 0).SetEase(Ease.InSine),
                        buttons.ad.MoveBy(0.1, -10, 0).SetEase(Ease.InSine),
                    });
                }
            }, "0");
        }

        public virtual void OnMediations(){
            Ad.Show(Ad.Type.CHARTBOOST);
        }

        protected virtual void UpdateAd(){
            switch (Ad.state){
                // ENABLE makes the button tappable and colored (1, 185/255, 0); DISABLE locks it
                // and greys it at 124/255 on each channel. Any other state leaves the button
                // unchanged.
                case Ad.State.ENABLE:{
                    buttons.ad.SetInteractions(true);
                    buttons.ad.SetColor(1, 185f / 255f, 0 , 1);

                    break;
                }

                case Ad.State.DISABLE:{
                    buttons.ad.SetInteractions(false);
                    buttons.ad.SetColor(124f / 255f, 124f / 255f, 124f / 255f, 1);

                    break;
                }
            }
        }

        protected virtual void UpdateSound(){
            switch (Sound.state){
                // The switch mirrors the global Sound state; states other than ENABLE and DISABLE
                // leave it unchanged. The music and vibration updates follow the same pattern.
                case Sound.State.ENABLE:{
                    buttons.sound.ChangeState(Switch.State.ENABLE, false);
                    break;
                }

                case Sound.State.DISABLE:{
                    buttons.sound.ChangeState(Switch.State.DISABLE, false);
                    break;
                }
            }                 
        }

        protected virtual void UpdateMusic(){
            switch (Music.state){
                case Music.State.ENABLE:{
                    buttons.music.ChangeState(Switch.State.ENABLE, false);
                    break;
                }

                case Music.State.DISABLE:{
                    buttons.music.ChangeState(Switch.State.DISABLE, false);
                    break;
                }
            }                     
        }

        protected virtual void UpdateVibration(){
            switch (Vibration.state){
                case Vibration.State.ENABLE:{
                    buttons.vibration.ChangeState(Switch.State.ENABLE, false);
                    break;
                }

                case Vibration.State.DISABLE:{
                    buttons.vibration.ChangeState(Switch.State.DISABLE, false);
                    break;
                }
            }
        }

        private void UpdateRate(){
            // Only creates the rate button; it does not depend on any state.
            buttons.rate.Create();
        }


        public virtual void OnPrivacyPolicy(){
            // Reads a remote parameter with an empty default; when it is missing or empty, no URL
            // is opened.
            string url = QuaroRio.Platform.Firebase.Parameters.GetString("privacy_policy_url", string.Empty);

            if (!string.IsNullOrEmpty(url)){
                UnityEngine.Application.OpenURL(url);
            }
        }

        public virtual void OnRate(){
            Media.OpenReview();
        }

        public virtual void UpdateButtons(){
            UpdateAd();
            UpdateSound();
            UpdateMusic();
            UpdateVibration();
            UpdateRate();

            // On devices where Vibration.Support is false, the vibration label and switch are
            // destroyed, so their state sync above has no visible effect.
            if (Vibration.Support()){
                texts.vibration.Create();
                buttons.vibration.Create();
            }else{
                texts.vibration.Destroy();
                buttons.vibration.Destroy();
            }
        }
    }
}
