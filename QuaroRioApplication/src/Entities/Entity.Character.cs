/*
 * Drives the player entity through the controller's state callbacks and ends a run on contact.
 * Reset, reached from OnPrepare, OnMenu and OnFinish, recreates the node, clears velocity, hides
 * and reassembles the fractured copy, and puts the body back at height 0.35 with gravity on.
 * During GAME, a collision with an ENEMY-layer object reports the hit to the counter, switches the
 * controller to LOSE and, 0.1 later, runs GameOverAnimation. That animation swaps in the exploding
 * fractured object, plays the crack sound and destroys the character. A trigger tagged FINISH
 * switches the controller to COMPLETE, and OnLose makes the body kinematic until the next Reset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuaroRio.Audio;
using DG.Tweening;

namespace QuaroRio.Application.Entities
{
    public class Character : Entity
    {
        [System.Serializable]
        public struct Audio
        {
            public AudioSource crack;
        }

        public Collider collider;
        public Node content;
        public FracturedObject fracturedObject;
        private List<string> perfectString = new List<string>(new string[] { "brilliant", "fantastic", "great", "wonderful", "amazing", "superb", "awesome", "fabulous", "marvelous", "good", "perfect" });
        [Header("Character settings ")]
        private int perfectCount = 1;
        public Audio audio;
        /// <summary>
        /// Rotates the list rather than picking at random: the first word is returned and moved to
        /// the end, so calls give brilliant, fantastic, great and so on, and the 12th call returns
        /// brilliant again.
        /// </summary>
        private string GetPerfectMessage()
        {
            var perfect = perfectString[0];
            perfectString.RemoveAt(0);
            perfectString.Add(perfect);
            return perfect;
        }
        public virtual void OnGame() { }
        public virtual void OnPrepare()
        {
            Reset();
        }
        public virtual void OnMenu()
        {
            Reset();
        }
        public virtual void Reset()
        {
            Create();
            Node_Physics.ResetVelocity(this);
            // Chunks are reassembled and the fractured object hidden so the next GameOverAnimation
            // starts from a whole model; making the body non-kinematic undoes OnLose.
            fracturedObject.ResetChunks();
            fracturedObject.gameObject.SetActive(false);
            components.rigidBody.isKinematic = false;
            Node_Position.SetPositionY(this, 0.35f);
            Node_Physics.SetGravity(this, true);
        }
        protected virtual void UpdateContent()
        {
            // Copies the character's world position to content axis by axis, so content tracks the
            // position while its rotation is left alone.
            Node_Position.SetPosition(content, transform.position.x, transform.position.y, transform.position.z);
        }
        protected virtual void OnTriggerEnter(Collider collider)
        {
            switch (collider.gameObject.tag)
            {
                case "FINISH":
                    controller.ChangeState(Controller.State.COMPLETE);
                    break;
            }
        }
        public void ResetCurrentPlate()
        {

        }
        protected void OnCollisionEnter(Collision collision)
        {
            // Expects any ENEMY-layer object it hits to carry a Decoration, whose node's modeId
            // and partId form the failure key, e.g. mode 3 and part 7 give "3-7". The GAME check
            // keeps later hits after LOSE from reporting again.
            if (controller.state == Controller.State.GAME && collision.gameObject.layer == LayerMask.NameToLayer("ENEMY"))
            {
                var decoration = collision.gameObject.GetComponent<Decoration>();
                controller.counter.OnTimeFail(decoration.node.modeId + "-" + decoration.node.partId);
                controller.ChangeState(Controller.State.LOSE, 0);
                Sequence(this.Delay(0.1f), this.Finish(() =>
                {
                    GameOverAnimation();
                }));
            }
        }
        public virtual void OnPause()
        {
            // DOPause halts the DOTween tweens on this transform, and OnResume uses DOTogglePause,
            // which flips each of them, so the two must be called as a pair.
            transform.DOPause();
            components.rigidBody.useGravity = false;
        }
        public virtual void OnResume()
        {
            transform.DOTogglePause();
            components.rigidBody.useGravity = true;
            collider.enabled = true;
        }
        public void Fall()
        {
            StopTweens();
            Node_Physics.SetGravity(this, true);
        }
        public void Stop()
        {
            StopTweens();
            transform.DOKill();
        }
        public virtual void OnRestart() { }
        public virtual void OnFinish()
        {
            Create();
            Reset();
        }
        public virtual void OnStore() { }
        public virtual void OnRent() { }
        public virtual void OnMore() { }
        public virtual void OnWheel() { }
        public virtual void OnCapture() { }
        public virtual void OnPromotion() { }
        public virtual void OnLose()
        {
            components.rigidBody.isKinematic = true;
        }
        public virtual void UpdateMenu() { }
        public virtual void UpdateGame() { }
        public virtual void UpdateFinish() { }
        public virtual void UpdateRevive() { }
        public virtual void UpdatePrepare() { }
        public virtual void UpdateStore() { }
        public virtual void UpdateRent() { }
        public virtual void UpdateMore() { }
        public virtual void UpdateWheel() { }
        public virtual void UpdateCapture() { }
        public virtual void UpdatePromotion() { }
        protected virtual void UpdateRotation()
        {

        }

        public void GameOverAnimation()
        {
            var position = Node_Position.GetPosition(this);
            fracturedObject.gameObject.SetActive(true);
            fracturedObject.transform.position = position;
            fracturedObject.Explode(position, 1f);
            Sound.Play(audio.crack);
            Destroy();
        }
    }
}
