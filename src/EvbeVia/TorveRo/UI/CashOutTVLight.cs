/*
 * Makes an Image flicker by moving its alpha toward random targets between min and max at speed
 * per second. Direction alternates between rising and falling for as long as the component is
 * enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI
{
    public class CashOutTVLight : MonoBehaviour
    {
        [SerializeField]
        private float min;

        [SerializeField]
        private float max;

        [SerializeField]
        private float speed;

        private Image image;

        private bool goingToMax;

        private float target;

        /// <summary>
        /// The setter clamps to [min, max], so a step never pushes alpha past the bounds, and each
        /// leg ends once its target is reached or passed.
        /// </summary>
        private float Alpha
        {
            get
            {
                return image.color.a;
            }
            set
            {
                Color color = image.color;
                color.a = Mathf.Clamp(value, min, max);
                image.color = color;
            }
        }

        private void Awake()
        {
            image = GetComponent<Image>();
        }

        private void OnEnable()
        {
            StartCoroutine(FadeProcess());
        }

        private void OnDisable()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// Every enable restarts at min. Each leg picks a target between the current alpha and the
        /// bound it heads for, then steps once per frame. For example, with min 0.2, speed 1 and a
        /// target of 0.6, the rise takes about 0.4 s.
        /// </summary>
        private IEnumerator FadeProcess()
        {
            Alpha = min;
            GoToMax();
            while (true)
            {
                if (goingToMax)
                {
                    while (Alpha < target)
                    {
                        Alpha += speed * Time.deltaTime;
                        yield return null;
                    }
                }
                else
                {
                    while (Alpha > target)
                    {
                        Alpha -= speed * Time.deltaTime;
                        yield return null;
                    }
                }
                Toggle();
            }
        }

        private void Toggle()
        {
            if (goingToMax)
            {
                GoToMin();
            }
            else
            {
                GoToMax();
            }
        }

        private void GoToMax()
        {
            goingToMax = true;
            target = Random.Range(Alpha, max);
        }

        private void GoToMin()
        {
            goingToMax = false;
            target = Random.Range(min, Alpha);
        }
    }
}
