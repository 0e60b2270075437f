using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI.Jackpot
{
    public class SpotLights : MonoBehaviour
    {
        private Image image;

        [SerializeField]
        private float interval = 2;

        private void Awake()
        {
            image = GetComponent<Image>();
        }

        // Restarted on every enable: the jackpot screen hides its views between rounds, which stops the blinking.
        private void OnEnable()
        {
            StartCoroutine(Blink());
        }

        private IEnumerator Blink()
        {
            while(true)
            {
                image.color = new Color(1, 1, 1, 0);
                yield return new WaitForSeconds(interval);
                image.color = new Color(1, 1, 1, 1);
                yield return new WaitForSeconds(interval);
            }
        }
    }
}
