/*
 * Shows a tutorial overlay before play resumes: CustomShow fades it in over 0.1 and returns false.
 * CustomHide fades it out, then resumes the controller, destroys the screen and calls OnHide. The
 * Store and More buttons hide the screen first and switch the controller state from Hide's
 * callback.
 */
using UnityEngine;

using DG.Tweening;

using QuaroRio.Entities;
using QuaroRio.Application.Misc;
using QuaroRio.Application.Entities;
using QuaroRio.Application.Popups;

namespace QuaroRio.Application.Screens
{
    public class Prepare : Screen
    {
        [Header("Prepare references")]
        public Node tutorial;

        public override void OnShow()
        {
            base.OnShow();
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override bool CustomShow(){
            // Starts transparent and fades to full opacity over 0.1.
            tutorial.Create();
            tutorial.SetFade(0);

            tutorial.Sequence(new []{
                tutorial.Fade(0.1, 1)
            });

            return false;
        }

        public virtual void OnStore(){
            Hide(()=>{
                controller.ChangeState(Controller.State.STORE);
            });
        }

        public virtual void OnMore(){
            Hide(()=>{
                controller.ChangeState(Controller.State.MORE);
            });
        }

        public override bool CustomHide(){
            tutorial.Sequence(new[]{
                tutorial.Fade(0.1, 0),
                tutorial.Finish(()=>{
                    // Resume runs only after the fade-out ends, so play continues only once the
                    // tutorial has gone.
                    controller.Resume();
                    Destroy();
                    OnHide();
                })
            });
            
            return true;          
        }
    }
}
