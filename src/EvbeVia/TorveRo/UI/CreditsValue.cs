/*
 * Shows the credit number, and on every change swaps to changingFont and shows changingLabel. The
 * normal look returns once changingTime seconds pass with no further change.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI
{
    public class CreditsValue : MonoBehaviour
    {
        [SerializeField]
        private Image changingLabel;

        [SerializeField]
        private Font changingFont;

        [SerializeField]
        private Text value;

        [SerializeField]
        private float changingTime = 0.4f;

        private Coroutine changingFXCoroutine;

        private float lastChangeTime;

        private Font defaultFont;

        private void OnDisable()
        {
            // Unity stops coroutines on disable, so restore the normal look here.
            if (changingFXCoroutine != null)
            {
                changingFXCoroutine = null;
                value.font = defaultFont;
                if (changingLabel)
                {
                    changingLabel.enabled = false;
                }
            }
        }

        /// <summary>
        /// Setting the same number does nothing. Each new number restarts the timer but starts the
        /// effect only if it is not already running, so changes at 0 s and 0.3 s with the default
        /// 0.4 s keep the effect until 0.7 s.
        /// </summary>
        public int Value
        {
            set
            {
                if (!this.value.text.Equals(value.ToString()))
                {
                    this.value.text = value.ToString();
                    lastChangeTime = Time.time;
                    if (changingFXCoroutine == null)
                    {
                        changingFXCoroutine = StartCoroutine(ChangingFX());
                    }
                }
            }
        }

        private float TimeSinceLastChange
        {
            get
            {
                return Time.time - lastChangeTime;
            }
        }

        private IEnumerator ChangingFX()
        {
            // The font is captured here, so value must hold its normal font when the effect
            // starts; OnDisable also restores from this field.
            defaultFont = value.font;
            value.font = changingFont;
            if (changingLabel)
            {
                changingLabel.enabled = true;
            }
            while (TimeSinceLastChange < changingTime)
            {
                yield return null;
            }
            value.font = defaultFont;
            if (changingLabel)
            {
                changingLabel.enabled = false;
            }
            changingFXCoroutine = null;
        }
    }
}
