/*
 * Drives the in-level screen that overlays play: the level-result banner, two one-time hint guides
 * and the song display. OnShow removes a leftover pause popup and then creates the banner and
 * guides at scale 0, so they stay invisible until needed. OnComplete and OnLose reuse the same
 * banner, setting different text and growing it in with an elastic ease. OnLose also shows at most
 * one guide, chosen by the controller's counter and remembered in Storage. OnRevive works on
 * physics objects around the character, and OnHide destroys the banner and both guides.
 */
using System;

using DG.Tweening;

using UnityEngine;

using QuaroRio.Application.Entities;
using QuaroRio.Application.Misc;
using QuaroRio.Application.Misc.Buttons;
using QuaroRio.Application.Popups;

using QuaroRio.Entities;

namespace QuaroRio.Application.Screens
{
    public partial class Game : Screen
    {
        /// <summary>
        /// Marked serializable so Unity can show the struct and assign its text in the inspector.
        /// </summary>
        [System.Serializable]
        public struct Texts
        {
            public Text complete;
        }

        [Header("Game references")]
        public Buttons buttons;
        public Texts texts;
        public Node guide;
        public Node guide2;
        public DisplaySong song;

        public override void OnShow()
        {
            base.OnShow();

            // The pause popup is detached and destroyed only when its create state is set, so
            // re-entering this screen does not leave an old pause popup on top.
            if (controller.popups.pause.states.create){
                controller.popups.pause.SetParent(null);
                controller.popups.pause.Destroy();
            }

            SetScale(1);

            texts.complete.Create();
            // Created but scaled to 0: the banner exists from the start and only becomes visible
            // when OnComplete or OnLose scales it up.
            texts.complete.SetScale(0);

            // Both guides start hidden; OnLose scales at most one of them to 1.
            guide.SetScale(0);
            guide2.SetScale(0);

            song.Create();
            // Refreshes the song display's data right after creating it, so it does not show stale
            // content.
            song.OnUpdateData();

        }

        public override void OnHide(){
            base.OnHide();

            texts.complete.Destroy();
            guide.Destroy();
            guide2.Destroy();
        }

        public override bool CustomShow(){
            return false;
        }

        public override bool CustomHide(){
            return false;
        }

        /// <summary>
        /// Within a 5 unit radius of the character, objects on the FRIEND or ENEMY layer switch to
        /// the FRIEND layer, take the ball skin color and are pushed away from the character.
        /// </summary>
        public void OnRevive(){
            Collider[] hitColliders = Physics.OverlapSphere(controller.character.GetPosition(), 5f);

            foreach(var hitCollider in hitColliders)
            {
                if (hitCollider.gameObject.layer == LayerMask.NameToLayer("FRIEND") || hitCollider.gameObject.layer == LayerMask.NameToLayer("ENEMY"))
                {
                    // The collider's own object only carries the Node; Decoration and Rigidbody
                    // are looked up on that Node's parent.
                    Decoration decoration = hitCollider.GetComponent<Node>().GetParent().GetComponent<Decoration>();
                    decoration.UpdateLayer(LayerMask.NameToLayer("FRIEND"));
                    decoration.UpdateColor(controller.environment.GetColorSkin().ball);

                    Rigidbody rigidBody = hitCollider.GetComponent<Node>().GetParent().GetComponent<Rigidbody>();

                    if (rigidBody != null){
                        // AddExplosionForce uses a radius of 2.5 while the search radius is 5, so
                        // objects between 2.5 and 5 units away are recolored and relayered but get
                        // no push.
                        rigidBody.AddExplosionForce(1000f, controller.character.GetPosition(), 2.5f);
                    }

                }
            }
        }

        public virtual void OnComplete(){
            texts.complete.Create();
            // Fade goes back to 1 and scale to 0 so the spawned sequence always grows the banner
            // from nothing to scale 1, even after an earlier result left it faded or scaled.
            texts.complete.SetFade(1);
            texts.complete.SetScale(0);

            texts.complete.SetText("LEVEL COMPLETED");

            texts.complete.Spawn(new[]{
                texts.complete.Sequence(new[]{
                    texts.complete.Scale(0.6, 1).SetEase(Ease.OutElastic, 0, 0.6f),
                })
            });
        }

        public virtual void OnLose(){
            texts.complete.Create();
            // Same pop-in as OnComplete; setting the text before the reset makes no visible
            // difference because the banner sits at scale 0.
            texts.complete.SetText("LEVEL FAILED");
            texts.complete.SetFade(1);
            texts.complete.SetScale(0);

            texts.complete.Spawn(new[]{
                texts.complete.Sequence(new[]{
                    texts.complete.Scale(0.6, 1).SetEase(Ease.OutElastic, 0, 0.6f),
                })
            });

            // brokenBall chooses the hint: guide for a broken ball, guide2 otherwise. The flags
            // guide.0 and guide.1 are set on first display, so each guide appears on one loss only
            // and later losses show none.
            if (controller.counter.brokenBall){
                if (!Storage.GetBool("guide.0")){
                    guide.Create();
                    guide.SetScale(1);

                    Storage.SetBool("guide.0", true);
                }
            }else{
                if (!Storage.GetBool("guide.1")){
                    guide2.Create();
                    guide2.SetScale(1);

                    Storage.SetBool("guide.1", true);
                }
            }
        }

        public virtual void OnPause(bool action=true){
            // With action false nothing happens here; only true forwards to controller.Pause.
            if (action){
                controller.Pause();
            }
        }

        public virtual void OnResume(){
        }

        public virtual void UpdateData(){
           
        }
    }
}
