/*
 * Builds a frame of LED images around a rectangle and animates it. CreateLeds clones the four
 * corner images along the edges into one clockwise list. SetRunning and SetBlinking each replace
 * the looping coroutine, and a repeat call for the mode already running is ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI
{
    public class Leds : MonoBehaviour
    {
        [SerializeField] GameObject topLeft;
        [SerializeField] GameObject topRight;
        [SerializeField] GameObject bottomLeft;
        [SerializeField] GameObject bottomRight;
        [SerializeField] float runningInterval = 0.03f;
        [SerializeField] float blinkingInterval = 0.03f;

        /// <summary>
        /// Clockwise from topLeft: 40 on the top edge, 22 down the right, 40 along the bottom and
        /// 22 up the left, 124 in all.
        /// </summary>
        List<Image> leds;
        /// <summary>
        /// Two lit segments of 25 LEDs each (indices 0 to 24 and 61 to 85). RunningProcess moves
        /// them by changing first and last in place.
        /// </summary>
        List<LedLine> ledLines;
        State currentState;

        public class LedLine
        {
            public int first;
            public int last;
        }

        private void Awake()
        {
            leds = new List<Image>();
            ledLines = new List<LedLine>()
            {
                new LedLine() { first = 0, last = 24 },
                new LedLine() { first = 61, last = 85 }
            };
            CreateLeds();
        }

        void CreateLeds()
        {
            var width = topRight.transform.position.x - topLeft.transform.position.x;
            var height = topRight.transform.position.y - bottomRight.transform.position.y;
            int rowsNumber = 40;
            int columnsNumber = 22;
            // Spacing is a fortieth of the width, so the 39 clones after topLeft end one step
            // short of topRight, which closes the row; the height uses 22 the same way.
            var widthOffset = width / rowsNumber;
            var heightOffset = height / columnsNumber;

            leds.Add(topLeft.GetComponent<Image>());
            var x = topLeft.transform.position.x;
            // Starts at 2 because the corner itself is the first LED of the edge.
            for (int i = 2; i <= rowsNumber; i++)
            {
                Vector3 pos = new Vector3(x = x + widthOffset, topLeft.transform.position.y, topLeft.transform.position.z);
                leds.Add(Instantiate(topLeft, pos, topLeft.transform.rotation, topLeft.transform.parent).GetComponent<Image>());
            }

            leds.Add(topRight.GetComponent<Image>());
            var y = topRight.transform.position.y;
            for (int i = 2; i <= columnsNumber; i++)
            {
                Vector3 pos = new Vector3(topRight.transform.position.x, y = y - heightOffset, topRight.transform.position.z);
                leds.Add(Instantiate(topRight, pos, topRight.transform.rotation, topRight.transform.parent).GetComponent<Image>());
            }

            leds.Add(bottomRight.GetComponent<Image>());
            x = bottomRight.transform.position.x;
            for (int i = 2; i <= rowsNumber; i++)
            {
                Vector3 pos = new Vector3(x = x - widthOffset, bottomRight.transform.position.y, bottomRight.transform.position.z);
                leds.Add(Instantiate(bottomRight, pos, bottomRight.transform.rotation, bottomRight.transform.parent).GetComponent<Image>());
            }

            leds.Add(bottomLeft.GetComponent<Image>());
            y = bottomLeft.transform.position.y;
            for (int i = 2; i <= columnsNumber; i++)
            {
                Vector3 pos = new Vector3(bottomLeft.transform.position.x, y = y + heightOffset, bottomLeft.transform.position.z);
                leds.Add(Instantiate(bottomLeft, pos, bottomLeft.transform.rotation, bottomLeft.transform.parent).GetComponent<Image>());
            }
        }

        public void SetRunning()
        {
            // currentState starts as None, so the first call of either mode always runs.
            if (currentState == State.Running)
                return;
            // Stops the other mode's loop first so the two never toggle the same images.
            StopAllCoroutines();
            StartCoroutine(RunningProcess());
        }

        IEnumerator RunningProcess()
        {
            currentState = State.Running;
            // Everything is turned off, then only the LEDs from first to last in each segment are
            // lit.
            leds.ForEach((a) => a.enabled = false);
            foreach (var a in ledLines)
                for (int j = a.first; j <= a.last; j++)
                    leds[j].enabled = true;

            while (true)
            {
                yield return new WaitForSeconds(runningInterval);

                for (int i = 0; i < ledLines.Count; i++)
                {
                    var a = ledLines[i];
                    leds[a.first].enabled = false;
                    // Each tick turns off a segment's first LED and lights the one after its last,
                    // moving it one step clockwise. The modulo wraps past index 123: first 99,
                    // last 123 becomes first 100, last 0.
                    a.first = (a.first + 1) % leds.Count;
                    a.last = (a.last + 1) % leds.Count;
                    leds[a.last].enabled = true;
                }
            }
        }

        public void SetBlinking()
        {
            if (currentState == State.Blinking)
                return;
            StopAllCoroutines();
            StartCoroutine(BlinkingProcess());
        }

        IEnumerator BlinkingProcess()
        {
            currentState = State.Blinking;
            // All LEDs start off, so the first toggle lights the whole frame, and each
            // blinkingInterval after that flips every LED.
            leds.ForEach((a) => a.enabled = false);
            while (true)
            {
                yield return new WaitForSeconds(blinkingInterval);
                leds.ForEach((a) => a.enabled = !a.enabled);
            }
        }

        private enum State
        {
            None,
            Running,
            Blinking
        }
    }
}
