/*
 * Flashes the Image on the same object in a loop. It starts fully transparent white and switches
 * between alpha 0 and 1 every interval seconds, so one cycle takes 4 s at the default of 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI.Jackpot
{
    public class SpotLights : MonoBehaviour
    {
        private Image image;
        [SerializeField] float interval = 2f;

        private void Awake()
        {
            image = GetComponent<Image>();
        }

        private IEnumerator Start()
        {
            while (true)
            {
                image.color = new Color(1f, 1f, 1f, 0f);
                yield return new WaitForSeconds(interval);

                image.color = new Color(1f, 1f, 1f, 1f);
                yield return new WaitForSeconds(interval);
            }
        }
    }
}
