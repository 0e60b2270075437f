/*
 * Shows one prize line number lamp as an Image whose sprite and alpha follow the CurrentState
 * setter. Each state change stops any blinking and restores full alpha before picking the sprite.
 * Blinking starts a coroutine that alternates the blinking and on sprites. Aliases share the
 * values of the four base states, so e.g. Shadowed blinks and Deactivated is off. Awake caches the
 * Image, so it must run before any state is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI
{
    public class PrizeLineNumber : MonoBehaviour
    {
        public enum State
        {
            On,
            Off,
            Blinking,
            Squared,
            // Names the game states use for the same lamps.
            First = On,
            Fourth = Off,
            Selected = On,
            Deactivated = Off,
            Normal = On,
            Shadowed = Blinking
        }

        /// <summary>
        /// Seconds between sprite swaps while blinking.
        /// </summary>
        private const float BLINK_INTERVAL = 0.08F;



        [SerializeField]
        private Sprite on;

        [SerializeField]
        private Sprite off;

        [SerializeField]
        private Sprite blinking;

        [SerializeField]
        private Sprite squared;



        private Image image;

        private Coroutine blinkProcess;



        public State CurrentState
        {
            set
            {
                StopBlinking();
                Alpha = 1F;

                switch (value)
                {
                    case State.On:
                        image.sprite = on;
                        break;
                    case State.Off:
                        image.sprite = off;
                        break;
                    case State.Blinking:
                        StartBlinking();
                        break;
                    case State.Squared:
                        image.sprite = squared;
                        // Squared is the only state drawn semi-transparent; the next state change
                        // resets alpha to 1.
                        Alpha = 0.4F;
                        break;
                }
            }
        }

        private float Alpha
        {
            set
            {
                Color color = image.color;
                color.a = value;
                image.color = color;
            }
        }



        private void Awake()
        {
            image = GetComponent<Image>();
        }



        private void StopBlinking()
        {
            if (blinkProcess == null)
            {
                return;
            }

            StopCoroutine(blinkProcess);
            blinkProcess = null;
        }

        private void StartBlinking()
        {
            if (blinkProcess == null)
            {
                blinkProcess = StartCoroutine(Blink());
            }
        }


        private IEnumerator Blink()
        {
            // The first interval shows the blinking sprite; after that the sprite alternates with
            // on every BLINK_INTERVAL.
            image.sprite = blinking;

            while (true)
            {
                yield return new WaitForSeconds(BLINK_INTERVAL);

                image.sprite = image.sprite == blinking ? on : blinking;
            }
        }
    }
}
