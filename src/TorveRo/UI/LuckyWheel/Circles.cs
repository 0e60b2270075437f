/*
 * Displays a lucky wheel of 16 result circles in two image sets, a normal one and a rotated one,
 * and NormalCirclesEnabled keeps exactly one of them active. Initialize stores the results and
 * paints both sets for the current rotation. StartRotation shows the rotated set and steps the
 * rotation once per rotationInterval. After StopRotation names a result, the spin halts when
 * rotated circle 0 shows it, switches back to the normal set, steps two more times, blinks circle
 * 0 and calls the given callback. StopBlinkResult ends the blink on the normal sprite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorveRo.Gameplay.LuckyWheel;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI.LuckyWheel
{
    public class Circles : MonoBehaviour
    {
        [SerializeField]
        private GameObject normalCirclesRoot;
        [SerializeField]
        private GameObject rotatedCirclesRoot;

        [SerializeField]
        private List<ResultSprite> resultSprites;

        [SerializeField]
        private float rotationInterval = 0.04F;
        [SerializeField]
        private float resultBlinkInterval = 0.04F;

        private List<Image> normalCircles;
        private List<Image> rotatedCircles;

        private List<Result> results;
        private int currentRotation;

        private Vector3 normalFirstCirclePosition;
        private ResultSprite bonusSprite;
        private ResultSprite stopSprite;
        private Action stopCallback;

        public event Action OnRotationStopped;

        /// <summary>
        /// Indexes into both circle lists and into results run from 0 to 15, so results and both
        /// circle roots need at least 16 entries.
        /// </summary>
        private const int CIRCLES_AMOUNT = 16;

        private bool NormalCirclesEnabled
        {
            set
            {
                normalCirclesRoot.SetActive(value);
                rotatedCirclesRoot.SetActive(!value);
            }
        }



        public void Initialize(List<Result> results)
        {
            this.results = results;

            // References are gathered on the first call only; later calls reuse the same lists and
            // just repaint.
            if (normalCircles == null)
            {
                GetReferences();
            }

            currentRotation = 0;
            UpdateCirclesResults();

            NormalCirclesEnabled = true;
        }

        private void GetReferences()
        {
            normalCircles = new List<Image>();
            rotatedCircles = new List<Image>();

            PopulateCircles(normalCircles, normalCirclesRoot.transform);
            PopulateCircles(rotatedCircles, rotatedCirclesRoot.transform);

            // SetCircleSprite reads this on every repaint, so resultSprites needs a Bonus entry
            // before the first Initialize.
            bonusSprite = resultSprites.Find(a => a.result == Result.Bonus);
        }


        private void PopulateCircles(List<Image> circles, Transform root)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                circles.Add(root.GetChild(i).GetComponent<Image>());
            }
        }

        private void UpdateCirclesResults()
        {
            // Result i goes to normal circle (currentRotation + i) wrapped at 16, e.g. with
            // currentRotation 15, result 0 lands on circle 15 and result 1 on circle 0.
            for (int i = 0, c = currentRotation; i < CIRCLES_AMOUNT; i++, c++)
            {
                c = Clamp(c);

                ResultSprite resultSprite = resultSprites.Find(a => a.result == results[i]);

                SetCircleSprite(normalCircles[c], resultSprite.normalSprite);

                // The rotated set is offset two places, so rotated circle 0 shows the result that
                // normal circle 14 shows at the same rotation.
                int rotatedCircleIndex = Clamp(c + 2);
                SetCircleSprite(rotatedCircles[rotatedCircleIndex], resultSprite.normalSprite);
            }
        }
        
        private void SetCircleSprite(Image image, Sprite sprite)
        {
            image.sprite = sprite;
            image.SetNativeSize();

            // Moving a bonus image to the last sibling draws it above its neighbours; the lists
            // hold references, so reordering children does not change which Image an index refers
            // to.
            if (sprite == bonusSprite.normalSprite)
            {
                image.transform.SetAsLastSibling();
            }
        }

        public void StartRotation()
        {
            // Stops a running spin and any result blink before starting anew.
            StopAllCoroutines();
            StartCoroutine(RotateProcess());
        }

        private IEnumerator RotateProcess()
        {
            stopSprite = null;
            NormalCirclesEnabled = false;

            while (true)
            {
                yield return new WaitForSeconds(rotationInterval);

                // The spin continues until StopRotation has set stopSprite and rotated circle 0
                // holds its normal sprite; without a StopRotation call the loop does not end.
                if (stopSprite != null && rotatedCircles[0].sprite == stopSprite.normalSprite)
                {
                    break;
                }
                RotateCircles();
            }

            ShowResult();

            stopCallback();


        }

        private void ShowResult()
        {
            NormalCirclesEnabled = true;

            // Two steps cancel the rotated set's offset: the result on rotated circle 0 at
            // rotation r is on normal circle 0 at rotation r + 2.
            RotateCircles(2);

            normalFirstCirclePosition = normalCircles[0].transform.position;

            StartCoroutine(BlinkResultCircleProcess());
        }

        private IEnumerator BlinkResultCircleProcess()
        {
            while (true)
            {
                Image firstCircle = normalCircles[0];
                // Flips between normal and highlight sprite each resultBlinkInterval until
                // StopBlinkResult or StartRotation stops the coroutines.
                firstCircle.sprite = firstCircle.sprite == stopSprite.normalSprite ?
                    stopSprite.highlightSprite : stopSprite.normalSprite;

                yield return new WaitForSeconds(resultBlinkInterval);

            }
        }

        public void StopBlinkResult()
        {
            StopAllCoroutines();
            normalCircles[0].sprite = stopSprite.normalSprite;
        }

        public void StopRotation(Result result, Action callback)
        {
            this.stopCallback = callback;
            stopSprite = resultSprites.Find(a => a.result == result);
        }

        private void RotateCircles(int amount = 1)
        {
            currentRotation = Clamp(currentRotation + amount);

            UpdateCirclesResults();
        }


        /// <summary>
        /// Wraps with a single subtraction, enough for every value passed here (at most 17); 17
        /// becomes 1.
        /// </summary>
        private int Clamp(int a)
        {
            if (a >= CIRCLES_AMOUNT)
            {
                a -= CIRCLES_AMOUNT;
            }

            return a;
        }

        [Serializable]
        public class ResultSprite
        {
            public Result result;
            public Sprite normalSprite;
            public Sprite highlightSprite;
        }
    }
}
