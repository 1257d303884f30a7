/*
 * Drives the game through its State values. ChangeState records the previous state in p, and Enter
 * calls the matching screen, character, camera and generator hooks. After a finished or lost run,
 * GoOn waits two seconds and then goes to PROMOTION, or to PREPARE through
 * Environment.OnGotoPrepare. Pause and Resume stop and restart the decoration pools, the
 * character, the camera and the generator together. Instance points to the controller whose Awake
 * ran last.
 */
using System.Collections.Generic;
using UnityEngine;
using QuaroRio.Application.Entities;
using QuaroRio.Application.Level;
using QuaroRio.Application.Popups;
using QuaroRio.Application.Screens;

namespace QuaroRio.Application
{
    /// <summary>
    /// The one controller of the scene: it moves the game between its states and shows the
    /// screen of each.
    /// </summary>
    public class Controller : Node
    {
        /// <summary>
        /// NONE is not a screen; ChangeState reads it as a step back to p.
        /// </summary>
        public enum State { NONE, MENU, PREPARE, GAME, COMPLETE, LOSE, STORE, RENT, MORE, PROMOTION }

        [System.Serializable]
        public struct Cameras
        {
            public MainCamera main;
        }

        [System.Serializable]
        public struct Decorations
        {
            public List<Pool> decorations;
        }

        [System.Serializable]
        public struct Skin
        {
            public Decorations[] decorationGroups;
        }

        [System.Serializable]
        public struct Elements
        {
            public Skin[] decorationSkin;
        }

        [System.Serializable]
        public struct Popups
        {
            public Node pause;
            public Process process;
        }

        [System.Serializable]
        public struct Screens
        {
            public Menu menu;
            public Prepare prepare;
            public Game game;
            public More more;
            public Promotion promotion;
            public Rent rent;
            public Store store;
        }

        public static Controller Instance;

        [Header("Controller references")]
        public Character character;
        public Counter counter;
        public Environment environment;
        public Generator generator;
        public Cameras cameras;
        public Elements elements;
        public Popups popups;
        public Screens screens;

        [HideInInspector]
        public State state;
        /// <summary>
        /// The state before the current one, updated on every ChangeState.
        /// </summary>
        [HideInInspector]
        public State p;

        protected override void Awake()
        {
            // Set before base.Awake, which calls OnStart, so Instance is already assigned when
            // OnStart runs.
            Instance = this;
            base.Awake();
        }

        private void Start()
        {
            // Starts on PROMOTION when screens.promotion.State() returns true, and on MENU
            // otherwise.
            ChangeState(screens.promotion.State() ? State.PROMOTION : State.MENU);
        }

        /// <summary>
        /// NONE goes back to the state before. The states change at once; the new state is
        /// entered after the delay.
        /// </summary>
        public void ChangeState(State state, float delay = 0)
        {
            if (state == State.NONE)
            {
                // Example: MENU then STORE leaves state at STORE and p at MENU. NONE then gives
                // state MENU and p STORE, so a second NONE returns to STORE.
                state = p;
            }
            p = this.state;
            this.state = state;
            if (delay > 0)
            {
                // The delay sequence runs on the controller's own transform, so StopTweens on the
                // controller would drop the pending Enter; the lambda uses the target that was
                // already resolved.
                Sequence(Delay(delay), Finish(() => Enter(state)));
            }
            else
            {
                Enter(state);
            }
        }

        private void Enter(State state)
        {
            switch (state)
            {
                case State.MENU:
                    // Reset clears every decoration pool, rewinds the line index and plays the
                    // song again, so each visit to the menu or to prepare builds the level from
                    // its first line.
                    generator.Reset();
                    character.OnMenu();
                    cameras.main.OnMenu();
                    screens.menu.Show();
                    break;
                case State.PREPARE:
                    generator.Reset();
                    character.OnPrepare();
                    cameras.main.OnPrepare();
                    screens.prepare.Show();
                    break;
                case State.GAME:
                    screens.game.Show();
                    Run();
                    break;
                case State.COMPLETE:
                    screens.game.OnComplete();
                    GoOn();
                    break;
                case State.LOSE:
                    screens.game.OnLose();
                    character.OnLose();
                    cameras.main.OnLost();
                    GoOn();
                    break;
                case State.STORE:
                    screens.store.Show();
                    character.OnStore();
                    break;
                case State.RENT:
                    screens.rent.Show();
                    character.OnRent();
                    break;
                case State.MORE:
                    screens.more.Show();
                    character.OnMore();
                    break;
                case State.PROMOTION:
                    screens.promotion.Show();
                    screens.promotion.OnComplete();
                    character.OnPromotion();
                    break;
            }
        }

        /// <summary>
        /// Two seconds after the end of a run the game screen goes and the next run is prepared,
        /// or the promotion shows when it is due.
        /// </summary>
        private void GoOn()
        {
            Sequence(Delay(2), Finish(() =>
            {
                screens.game.Hide();
                character.OnFinish();
                cameras.main.OnFinish();
                if (screens.promotion.State())
                {
                    ChangeState(State.PROMOTION);
                }
                else
                {
                    // OnGotoPrepare starts a background fade and switches to PREPARE at once,
                    // which resets the generator.
                    environment.OnGotoPrepare();
                }
            }));
        }

        private void Run()
        {
            // Run also follows Resume, after Pause had set the speed to 0 and zeroed the
            // character's velocity.
            cameras.main.SetSpeed(1);
            // Gives the character the velocity of the camera's Rigidbody as it stands right after
            // SetSpeed(1).
            Node_Physics.SetVelocity(character, cameras.main.components.rigidBody.velocity);
            counter.displayLevelProgress.Create();
            // Clears the broken flag whenever a run starts or resumes.
            counter.brokenBall = false;
        }

        public void Pause()
        {
            popups.pause.Create();
            foreach (Pool pool in Pools())
            {
                pool.Pause();
            }
            character.OnPause();
            cameras.main.SetSpeed(0);
            Node_Physics.ResetVelocity(character);
            // A disabled behaviour gets no Update calls, so no lines are built and no beats are
            // raised while the game is paused.
            generator.enabled = false;
        }

        public void Resume()
        {
            // From PREPARE, Resume starts the game through ChangeState and skips the unpause
            // steps.
            if (state == State.PREPARE)
            {
                ChangeState(State.GAME);
                return;
            }
            popups.pause.Destroy();
            foreach (Pool pool in Pools())
            {
                pool.Resume();
            }
            character.OnResume();
            generator.enabled = true;
            Run();
        }

        public IEnumerable<Pool> Pools()
        {
            // Lazily yields each pool of every decoration group of every skin, in that order;
            // Pause, Resume and Generator.Reset all use it.
            foreach (Skin skin in elements.decorationSkin)
            {
                foreach (Decorations group in skin.decorationGroups)
                {
                    foreach (Pool pool in group.decorations)
                    {
                        yield return pool;
                    }
                }
            }
        }

        public int GetWidth()
        {
            // Screen size in pixels.
            return UnityEngine.Screen.width;
        }

        public int GetHeight()
        {
            return UnityEngine.Screen.height;
        }
    }
}
