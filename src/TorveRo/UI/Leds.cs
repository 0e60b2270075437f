/*
 * Builds a rectangular frame of LED images from four corner templates and animates it in one of
 * two ways: two lit segments running around the frame, or all LEDs blinking together. Awake
 * creates the LEDs once, in clockwise order from the top-left corner, and defines the two
 * segments. SetRunning and SetBlinking each stop whatever coroutine is running and start their
 * own, and currentState lets them ignore repeated requests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI
{
    public class Leds : MonoBehaviour
    {
        [SerializeField]
        private float runningInterval = .03f;
        [SerializeField]
        private float blinkingInterval = .03f;

        [SerializeField]
        private GameObject topLeft = null;
        [SerializeField]
        private GameObject topRight = null;
        [SerializeField]
        private GameObject bottomLeft = null;
        [SerializeField]
        private GameObject bottomRight = null;

        private List<Image> leds;
        /// <summary>
        /// Two segments of 25 LEDs each; for example, 0 to 24 lies on the top edge. Their positions
        /// persist, so a restarted run continues from where it stopped.
        /// </summary>
        private List<LedLine> ledLines;
        /// <summary>
        /// Tracks which process is running so SetRunning and SetBlinking can skip restarting the
        /// same one.
        /// </summary>
        private State currentState;

        private void Awake()
        {
            leds = new List<Image>();
            ledLines = new List<LedLine>
            {
                new LedLine { first = 0, last = 24 },
                new LedLine { first = 61, last = 85 },
            };

            CreateLeds();
        }

        private void OnDisable()
        {
            // Deactivation stops all coroutines, so no process is running anymore.
            currentState = State.None;
        }

        private void CreateLeds()
        {
            // tem 40 leds em cima e embaixo, e 22 dos lados. O ponto inicial do primeiro led eh inclusivo, e o ponto final do ultimo eh exclusivo
            var horizontalDistance = topRight.transform.position.x - topLeft.transform.position.x;
            var verticalDistance = topRight.transform.position.y - bottomRight.transform.position.y;

            // Indices 0 to 39 form the top edge, 40 to 61 the right, 62 to 101 the bottom and 102
            // to 123 the left, 124 LEDs in all.
            const int horizontalLedCount = 40;
            const int verticalLedCount = 22;

            // Dividing by the full count leaves the last clone one spacing short of the next
            // corner, which is the first LED of the next side. A 400-unit top edge gives spacing
            // 10 and clones at 10 through 390, with the top-right LED at 400.
            var horizontalSpacing = horizontalDistance / horizontalLedCount;
            var verticalSpacing = verticalDistance / verticalLedCount;

            // top
            leds.Add(topLeft.GetComponent<Image>());
            var xPosition = topLeft.transform.position.x;
            // The template itself is the first LED, so the loop adds the remaining 39.
            for (int i = 2; i <= horizontalLedCount; ++i)
            {
                var position = new Vector3(xPosition += horizontalSpacing, topLeft.transform.position.y, topLeft.transform.position.z);
                leds.Add(Instantiate(topLeft, position, topLeft.transform.rotation, topLeft.transform.parent).GetComponent<Image>());
            }

            // right
            leds.Add(topRight.GetComponent<Image>());
            var yPosition = topRight.transform.position.y;
            for (int i = 2; i <= verticalLedCount; ++i)
            {
                var position = new Vector3(topRight.transform.position.x, yPosition -= verticalSpacing, topRight.transform.position.z);
                leds.Add(Instantiate(topRight, position, topRight.transform.rotation, topRight.transform.parent).GetComponent<Image>());
            }

            // bottom
            leds.Add(bottomRight.GetComponent<Image>());
            xPosition = bottomRight.transform.position.x;
            for (int i = 2; i <= horizontalLedCount; ++i)
            {
                var position = new Vector3(xPosition -= horizontalSpacing, bottomRight.transform.position.y, bottomRight.transform.position.z);
                leds.Add(Instantiate(bottomRight, position, bottomRight.transform.rotation, bottomRight.transform.parent).GetComponent<Image>());
            }

            // left
            leds.Add(bottomLeft.GetComponent<Image>());
            yPosition = bottomLeft.transform.position.y;
            for (int i = 2; i <= verticalLedCount; ++i)
            {
                var position = new Vector3(bottomLeft.transform.position.x, yPosition += verticalSpacing, bottomLeft.transform.position.z);
                leds.Add(Instantiate(bottomLeft, position, bottomLeft.transform.rotation, bottomLeft.transform.parent).GetComponent<Image>());
            }
        }

        public void SetRunning()
        {
            // StartCoroutine fails on an inactive object, so the request is ignored until the
            // object is active.
            if(currentState == State.Running || gameObject.activeInHierarchy == false)
            {
                return;
            }

            StopAllCoroutines();
            StartCoroutine(RunningProcess());
        }

        private IEnumerator RunningProcess()
        {
            currentState = State.Running;

            // Every LED is switched off first, then only the segment ranges are lit.
            leds.ForEach(a => a.enabled = false);
            foreach (LedLine i in ledLines)
            {
                for(int j = i.first; j <= i.last ; ++j)
                {
                    leds[j].enabled = true;
                }
            }

            for (; ; )
            {
                yield return new WaitForSeconds(runningInterval);

                for(int i = 0; i < ledLines.Count; ++i)
                {
                    // LedLine is a class, so changing line updates the list entry; if it were a
                    // struct, the segments would never move.
                    var line = ledLines[i];

                    leds[line.first].enabled = false;
                    // Each tick switches off the segment's first LED and lights the one after its
                    // last, moving the segment one step clockwise. With 124 LEDs, a last index of
                    // 123 wraps to 0.
                    line.first = ++line.first % leds.Count;
                    line.last = ++line.last % leds.Count;
                    leds[line.last].enabled = true;
                }
            }
        }

        public void SetBlinking()
        {
            if (currentState == State.Blinking)
            {
                return;
            }

            StopAllCoroutines();
            StartCoroutine(BlinkingProcess());
        }

        private IEnumerator BlinkingProcess()
        {
            currentState = State.Blinking;

            // Because every LED starts off, each toggle switches them all the same way and the
            // frame blinks as a whole.
            leds.ForEach(a => a.enabled = false);

            for(; ; )
            {
                yield return new WaitForSeconds(blinkingInterval);
                leds.ForEach(a => a.enabled = !a.enabled);
            }
        }

        /// <summary>
        /// Inclusive index range of one lit segment in leds.
        /// </summary>
        public class LedLine
        {
            public int first;
            public int last;
        }

        private enum State
        {
            None,
            Running,
            Blinking
        }
    }
}
