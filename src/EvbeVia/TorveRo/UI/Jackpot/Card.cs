/*
 * Runs one jackpot card through its reveal. Setting CurrentState to a result state plays the
 * selected animation. When that ends, the result object appears, and for Win a win animation plays
 * whose end shows WinReward for a while. Each result raises OnStateAnimationStart,
 * OnResultRevealed and finally OnStateAnimationEnd. The background animator runs fast from the
 * reveal to the end and stays fast after Exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI.Jackpot
{
    public class Card : MonoBehaviour
    {
        [SerializeField] Animator backgroundAnimator;
        /// <summary>
        /// Animator speed used from the moment a result is revealed; speed 1 is restored on enable
        /// and at the end of every result except Exit.
        /// </summary>
        [SerializeField] float backgroundFastSpeed = 15f;
        [SerializeField] GameObject focused;
        [SerializeField] GameObject selected;
        [SerializeField] GameObject win;
        [SerializeField] GameObject restart;
        [SerializeField] GameObject grandWheel;
        [SerializeField] GameObject exit;
        [SerializeField] GameObject winAnimation;
        [SerializeField] GameObject winBackgroundOn;
        [SerializeField] GameObject winBackgroundOff;
        [SerializeField] Text winText;
        [SerializeField] Font winFontOn;
        [SerializeField] Font winFontOff;
        /// <summary>
        /// Delay in seconds between the reveal and OnStateAnimationEnd for Restart, GrandWheel and
        /// Exit.
        /// </summary>
        [SerializeField] float stateAnimationEndInterval = 1f;
        /// <summary>
        /// How long the won amount stays on the lit background before the off look is shown and the
        /// sequence ends.
        /// </summary>
        [SerializeField] float winShowValueInterval = 1.5f;

        /// <summary>
        /// Closed has no entry and selected is handled on its own, so DisableAll hides selected
        /// plus the five state objects.
        /// </summary>
        Dictionary<State, GameObject> stateGameObjects;
        State currentState;

        public event Action OnStateAnimationStart;
        public event Action OnResultRevealed;
        public event Action OnStateAnimationEnd;

        public State CurrentState
        {
            get => currentState;
            // Result states only show selected here; the state's own object appears when
            // selected's animation ends.
            set
            {
                currentState = value;
                switch (currentState)
                {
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
                        break;
                }
            }
        }

        public int WinReward { get; set; }

        public bool BackgroundBlinking
        {
            set
            {
                // Playing "Blinking" at normalized time 0 on layer 0 restarts it from its first
                // frame each time true is set.
                if (value)
                    backgroundAnimator.Play("Blinking", 0, 0f);
                else
                    backgroundAnimator.Play("BackgroundLightOff");
            }
        }

        void Awake()
        {
            stateGameObjects = new Dictionary<State, GameObject>()
            {
                { State.Focused, focused},
                { State.Win, win},
                { State.Restart, restart},
                { State.GrandWheel, grandWheel},
                { State.Exit, exit}
            };
            // The win animation gets two handlers: OnWinAnimationEnd for the amount display, and
            // OnAnimationEnd for the reveal signal it shares with the other result objects.
            selected.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnSelectedAnimationEnd;
            winAnimation.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnWinAnimationEnd;
            winAnimation.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
            restart.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
            grandWheel.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
            exit.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
        }

        private void OnEnable()
        {
            NormalBackgroundSpeed();
        }

        void OnSelectedAnimationEnd()
        {
            switch (currentState)
            {
                case State.Win:
                case State.Restart:
                case State.GrandWheel:
                case State.Exit:
                    // Shows the state's object and hides selected; Closed and Focused leave the
                    // objects as they are.
                    DisableAllExcept(currentState);
                    break;
            }

            // For Win, the amount and its backgrounds stay hidden until the win animation
            // finishes.
            if (currentState == State.Win)
            {
                winAnimation.SetActive(true);
                winBackgroundOn.SetActive(false);
                winBackgroundOff.SetActive(false);
                winText.gameObject.SetActive(false);
            }
            OnStateAnimationStart?.Invoke();
        }

        void OnWinAnimationEnd()
        {
            winAnimation.SetActive(false);
            winBackgroundOn.SetActive(true);

            winText.gameObject.SetActive(true);
            winText.text = WinReward.ToString();
            winText.font = winFontOn;
            // Called by name, so renaming EndWinAnimation breaks this delayed call. With the
            // default 1.5 the amount stays lit for 1.5 s.
            Invoke("EndWinAnimation", winShowValueInterval);
        }

        void OnAnimationEnd()
        {
            FastBackgroundSpeed();
            OnResultRevealed?.Invoke();
            // Win's end comes through EndWinAnimation instead, so scheduling it here too would
            // raise OnStateAnimationEnd twice.
            if (currentState != State.Win)
                Invoke("EndStateAnimation", stateAnimationEndInterval);
        }

        [Beebyte.Obfuscator.SkipRenameAttribute]
        void EndWinAnimation()
        {
            winBackgroundOn.SetActive(false);
            winBackgroundOff.SetActive(true);
            winText.font = winFontOff;
            EndStateAnimation();
        }

        void EndStateAnimation()
        {
            // After Exit the background keeps its fast speed.
            if (CurrentState != State.Exit)
                NormalBackgroundSpeed();
            OnStateAnimationEnd?.Invoke();
        }

        void FastBackgroundSpeed()
        {
            backgroundAnimator.speed = backgroundFastSpeed;
        }

        void NormalBackgroundSpeed()
        {
            backgroundAnimator.speed = 1f;
        }

        void DisableAll()
        {
            selected.SetActive(false);
            foreach (var a in stateGameObjects)
                a.Value.SetActive(false);
        }

        void DisableAllExcept(State a)
        {
            selected.SetActive(false);
            foreach (var b in stateGameObjects)
                b.Value.SetActive(b.Key == a);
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
