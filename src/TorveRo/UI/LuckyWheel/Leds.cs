/*
 * Animates the LED images under this object as all blinking, small and big alternating, a running
 * sweep, or all off. Each public method first calls Renew, which stops any running pattern and on
 * first use sorts the children into small and big lists. Each child becomes a Led whose On flag
 * swaps between its group's on and off sprites. Patterns are endless coroutines that last until
 * the next public call stops them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI.LuckyWheel
{
    public class Leds : MonoBehaviour
    {
        [SerializeField]
        private LedSprites smallSprites;
        [SerializeField]
        private LedSprites bigSprites;

        [SerializeField]
        private float blinkingInterval = 0.1f;

        [SerializeField]
        private float runningInterval = 0.1f;

        private List<Led> allLeds;
        private List<Led> smallLeds;
        private List<Led> bigLeds;


        /// <summary>
        /// Stopping first keeps two patterns from driving the same images. The lists are built
        /// once, so children added later are not picked up.
        /// </summary>
        private void Renew()
        {
         
            StopAllCoroutines();

            if (allLeds != null)
            {
                return;
            }

            allLeds = new List<Led>();
            smallLeds = new List<Led>();
            bigLeds = new List<Led>();

            for (int i = 0; i < transform.childCount; i++)
            {
                Image image = transform.GetChild(i).GetComponent<Image>();
                Led led;
                // Only an exact, case-sensitive "Small" counts as small; every other child uses
                // the big sprites.
                if (image.name.Equals("Small"))
                {
                    led = new Led { image = image, sprites = smallSprites };
                    smallLeds.Add(led);
                }
                else
                {
                    led = new Led { image = image, sprites = bigSprites };
                    bigLeds.Add(led);
                }

                allLeds.Add(led);
            }
        }


        public void SetAllOff()
        {
            Renew();
            allLeds.ForEach(a => a.On = false);
        }

        public void SetBlinking()
        {
            Renew();
            StartCoroutine(BlinkingProcess());
        }

        private IEnumerator BlinkingProcess()
        {
            allLeds.ForEach(a => a.On = true);
            while (true)
            {
                yield return new WaitForSeconds(blinkingInterval);
                allLeds.ForEach(a => a.On = !a.On);
            } 
        }
        public void SetBlinkingIntercalated()
        {
            Renew();
            StartCoroutine(BlinkingIntercalatedProcess());
        }

        private IEnumerator BlinkingIntercalatedProcess()
        {
            smallLeds.ForEach(a => a.On = false);
            // Small and big start in opposite states, so each toggle keeps them out of phase.
            bigLeds.ForEach(a => a.On = true);
            while (true)
            {
                yield return new WaitForSeconds(blinkingInterval);
                smallLeds.ForEach(a => a.On = !a.On);
                bigLeds.ForEach(a => a.On = !a.On);
            }
        }






        public void SetRunning()
        {
            Renew();
            StartCoroutine(RunningProcess());
        }

        private IEnumerator RunningProcess()
        {
            allLeds.ForEach(a => a.On = false);
            // Starting at -1 makes the first tick act on LED 0. With 4 LEDs, the ticks turn on 0,
            // 1, 2, 3 in turn, then turn them off in the same order, and so on.
            int currentRunningIndex = -1;
            while (true)
            {
                yield return new WaitForSeconds(runningInterval);
                currentRunningIndex = (currentRunningIndex + 1) % allLeds.Count;
                allLeds[currentRunningIndex].On = !allLeds[currentRunningIndex].On;
            }
        }



        [Serializable]
        public class LedSprites
        {
            public Sprite on;
            public Sprite off;
        }

        private class Led
        {
            public Image image;
            public LedSprites sprites;
             
            public bool On
            {
                // On is read from the current sprite, so an image showing anything other than the
                // on sprite counts as off.
                get { return image.sprite == sprites.on; }
                set { image.sprite = value ? sprites.on : sprites.off; }
            }
        }
    }
}
