/*
 * Shows one text image from textsRoot plus an optional number, and runs two timed effects: cycling
 * texts once per second, and a countdown that flashes text and number each second before calling a
 * callback. Awake maps each child to the Text value named like it, and CurrentText hides the
 * previous image before showing the mapped one. Starting either effect goes through the private
 * StopAllCoroutines, which ends the other effect, and ends a running countdown with the text
 * visible and the number hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI
{
    public class Message : MonoBehaviour
    {
        public enum Text
        {
            Bonus,
            Congrats,
            Double,
            Exit,
            Free,
            GoodLucky,
            Grand,
            GrandWheel,
            Insert,
            JuegoJack,
            LineOrBet,
            Major,
            MajorMinor,
            Minor,
            Pierde,
            PressInit,
            Renew,
            SelectOne,
            Take,
            TakeDouble,
            Wheel,
            Win
        }

        [SerializeField]
        private GameObject textsRoot;

        [SerializeField]
        private UnityEngine.UI.Text numberText;

        private Dictionary<Text, Image> textImages;
        private Image currentTextImage;

        public Text CurrentText
        { 
            set
            {
                if (currentTextImage != null)
                {
                    currentTextImage.enabled = false;
                }

                // Every value set here needs a matching child mapped in Awake, or the lookup
                // throws.
                currentTextImage = textImages[value];
                currentTextImage.enabled = true;
            }
        }

        public bool TextVisible
        {
            set { textsRoot.SetActive(value); }
        }

        public int CurrentNumber
        {
            set { numberText.text = value.ToString(); }
        }

        public bool NumberVisible
        {
            set { numberText.gameObject.SetActive(value); }
        }



        private void Awake()
        {
            textImages = new Dictionary<Text, Image>();

            for (int i = 0; i < textsRoot.transform.childCount; i++)
            {
                Transform text = textsRoot.transform.GetChild(i);
                // Each child name must parse as a Text member and appear once; an unknown name
                // makes Parse throw, and a repeated one makes Add throw.
                Text messageText = (Text)System.Enum.Parse(typeof(Text), text.name);
                textImages.Add(messageText, text.GetComponent<Image>());
            }
        }



        private Coroutine toggleProcess;

        /// <summary>
        /// At least one text is needed, since the coroutine reads texts[0] right away.
        /// </summary>
        public void StartToggle(params Text[] texts)
        {
            StopAllCoroutines();
            toggleProcess = StartCoroutine(ToggleProcess(texts));
        }

        public void StopToggle()
        {
            if (toggleProcess == null)
            {
                return;
            }

            StopCoroutine(toggleProcess);
            toggleProcess = null;
        }

        private IEnumerator ToggleProcess(params Text[] texts)
        {
            int textIndex = 0;
            while (true)
            {
                CurrentText = texts[textIndex];

                yield return new WaitForSeconds(1F);

                // With three texts the display cycles through indexes 0, 1, 2, 0, and so on.
                textIndex = (textIndex + 1) % texts.Length;
            }

        }





        private Coroutine countdownProcess;

        public void StartCountDown(Text text, int seconds, System.Action onFinish)
        {
            StopAllCoroutines();
            countdownProcess = StartCoroutine(CountDownProcess(text, seconds, onFinish));
        }

        private IEnumerator CountDownProcess(Text text, int seconds, System.Action onFinish)
        {
            CurrentText = text;

            int second = seconds;
            // With seconds 3 it shows 3, 2 and 1, each visible for half a second and hidden for
            // half a second. With 0 or less the loop is skipped and onFinish runs before
            // StartCountDown returns.
            while(second > 0)
            {
                TextVisible = true;
                NumberVisible = true;
                CurrentNumber = second;
                yield return new WaitForSeconds(0.5F);

                TextVisible = false;
                NumberVisible = false;
                yield return new WaitForSeconds(0.5F);

                second--;
            }

            TextVisible = true;
            NumberVisible = false;
            countdownProcess = null;
            

            onFinish();
        }

        public void StopCountDown()
        {
            if (countdownProcess == null)
            {
                return;
            }

            StopCoroutine(countdownProcess);
            countdownProcess = null;

            TextVisible = true;
            NumberVisible = false;
        }

        /// <summary>
        /// Hides MonoBehaviour.StopAllCoroutines for calls made in this class, so the stored
        /// handles are cleared and visibility is reset before the base method stops anything left.
        /// </summary>
        private new void StopAllCoroutines()
        {
            StopToggle();
            StopCountDown();

            base.StopAllCoroutines();
        }

    }
}
