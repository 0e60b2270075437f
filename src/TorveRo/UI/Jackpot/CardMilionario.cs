/*
 * Runs one jackpot card through its reveal sequence, switching which child objects are active and
 * reporting progress through three events. Setting CurrentState to a result state shows only the
 * selected highlight; when that animation ends, the state's own object is shown and
 * OnStateAnimationStart fires. When the state object's animation ends, the background animator
 * speeds up and OnResultRevealed fires. After a delay, or for Win after the reward value has been
 * shown, OnStateAnimationEnd fires and the speed returns to normal, except on Exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI.Jackpot
{
    public class CardMilionario : MonoBehaviour
    {
        [SerializeField]
        private Animator backgroundAnimator = null;

        [SerializeField]
        private GameObject focused = null;
        [SerializeField]
        private GameObject selected = null;

        [SerializeField]
        private GameObject win = null;
        [SerializeField]
        private GameObject restart = null;
        [SerializeField]
        private GameObject grandWheel = null;
        [SerializeField]
        private GameObject exit = null;

        [SerializeField]
        private GameObject winAnimation = null;
        [SerializeField]
        private GameObject winBackgroundOn = null;
        [SerializeField]
        private GameObject winBackgroundOff = null;
        [SerializeField]
        private Text winText = null;
        [SerializeField]
        private Font winFontOn = null;
        [SerializeField]
        private Font winFontOff = null;

        [SerializeField]
        private float backgroundFastSpeed = 15f;

        [SerializeField]
        private float stateAnimationEndInterval = 1;

        [SerializeField]
        private float winShowValueInterval = 1.5f;

        public event Action OnStateAnimationStart;
        public event Action OnResultRevealed;
        public event Action OnStateAnimationEnd;

        /// <summary>
        /// Maps each state to its object. Closed has no entry and selected is handled separately,
        /// so DisableAll and DisableAllExcept switch selected off themselves.
        /// </summary>
        private Dictionary<State, GameObject> stateGameObjects;

        private State currentState;

        public State CurrentState
        {
            get { return currentState; }
            set
            {
                currentState = value;

                // Closed hides everything, and Focused shows only the focused object. Each result
                // state shows only the selected highlight, whose animation end carries the
                // sequence on.
                switch (currentState) {
                case State.Closed:
                    DisableAll();
                    break;
                case State.Focused:
                    DisableAllExcept(State.Focused);
                    break;
                case State.Win:
                case State.Restart:
                case State.GrandWheel:
                case State.Exit:
                    DisableAll();
                    selected.SetActive(true);
                    break; }
            }
        }

        /// <summary>
        /// Shown as text when the win animation ends, so it must be set before then.
        /// </summary>
        public int WinReward { get; set; }

        public bool BackgroundBlinking
        {
            set
            {
                if(value)
                {
                    // Restarts the "Blinking" state on layer 0 from its beginning.
                    backgroundAnimator.Play("Blinking", 0, 0);
                }
                else
                {
                    backgroundAnimator.Play("BackgroundLightOff");
                }
            }
        }

        private void Awake()
        {
            stateGameObjects = new Dictionary<State, GameObject>
            {
                { State.Focused, focused },
                { State.Win, win },
                { State.Restart, restart },
                { State.GrandWheel, grandWheel },
                { State.Exit, exit },
            };

            // winAnimation gets two handlers. OnWinAnimationEnd is added first, so with ordinary
            // delegate invocation it runs before OnAnimationEnd.
            selected.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnSelectedAnimationEnd;
            winAnimation.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnWinAnimationEnd;

            foreach (var i in new[] { winAnimation, restart, grandWheel, exit })
            {
                i.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
            }
        }

        private void OnEnable()
        {
            // Resets the speed in case the card was disabled while the background ran fast.
            NormalBackgroundSpeed();
        }

        private void OnSelectedAnimationEnd()
        {
            switch (currentState)
            {
                case State.Win:
                case State.Restart:
                case State.GrandWheel:
                case State.Exit:
                    DisableAllExcept(currentState);
                    break;
            }

            if(currentState == State.Win)
            {
                winAnimation.SetActive(true);
                // Both win backgrounds and the text stay hidden while the win animation plays;
                // OnWinAnimationEnd brings them back.
                winBackgroundOn.SetActive(false);
                winBackgroundOff.SetActive(false);
                winText.gameObject.SetActive(false);
            }

            if (OnStateAnimationStart != null)
            {
                OnStateAnimationStart();
            }
        }

        private void OnWinAnimationEnd()
        {
            winAnimation.SetActive(false);
            winBackgroundOn.SetActive(true);
            winText.gameObject.SetActive(true);
            winText.text = WinReward.ToString();
            winText.font = winFontOn;
            // Invoke finds the method by name, so renaming EndWinAnimation breaks this without any
            // error. For Win, this delay takes the place of the one OnAnimationEnd skips.
            // OnStateAnimationEnd therefore fires winShowValueInterval (1.5 s by default) after
            // the win animation ends.
            Invoke("EndWinAnimation", winShowValueInterval);
        }

        private void EndWinAnimation()
        {
            winBackgroundOn.SetActive(false);
            winBackgroundOff.SetActive(true);
            winText.font = winFontOff;
            EndStateAnimation();
        }

        private void OnAnimationEnd()
        {
            FastBackgroundSpeed();

            if (OnResultRevealed != null)
            {
                OnResultRevealed();
            }

            // Win ends through EndWinAnimation instead, so scheduling here as well would raise
            // OnStateAnimationEnd twice.
            if (currentState != State.Win)
            {
                Invoke("EndStateAnimation", stateAnimationEndInterval);
            }
        }

        private void EndStateAnimation()
        {
            // On Exit the background stays at the fast speed.
            if (CurrentState != State.Exit)
            {
                NormalBackgroundSpeed();
            }

            if(OnStateAnimationEnd != null)
            {
                OnStateAnimationEnd();
            }
        }

        private void FastBackgroundSpeed()
        {
            backgroundAnimator.speed = backgroundFastSpeed;
        }

        private void NormalBackgroundSpeed()
        {
            backgroundAnimator.speed = 1;
        }

        private void DisableAll()
        {
            selected.SetActive(false);
            foreach (var i in stateGameObjects)
            {
                i.Value.SetActive(false);
            }
        }

        private void DisableAllExcept(State state)
        {
            selected.SetActive(false);
            foreach (var i in stateGameObjects)
            {
                // Only the object whose key matches stays active, so passing Closed hides them
                // all.
                i.Value.SetActive(i.Key == state);
            }
        }

        public enum State
        {
            Closed,
            Focused,
            Win,
            Restart,
            GrandWheel,
            Exit
        }
    }
}
