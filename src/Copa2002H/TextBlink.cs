using UnityEngine;
using UnityEngine.UI;


namespace Copa2002H
{
    /// <summary>
    /// Toggles the Text component on and off every intervalo seconds while this object is active.
    /// </summary>
    public class TextBlink : MonoBehaviour
    {
        public Text txt;
        public float intervalo;

        void OnEnable()
        {
            // Pre-flips the state so the flip inside pisca restores it, making the first visible
            // change happen after one interval.
            txt.enabled = !txt.enabled;
            pisca();

        }
        void pisca()
        {
            txt.enabled = !txt.enabled;
            // Stops rescheduling once the object is inactive in the hierarchy.
            if (gameObject.activeInHierarchy) {
                Invoke("pisca", intervalo);
            }
        }

        void OnDisable()
        {
            // Cancels the pending toggle so it does not fire or stack up with a new chain started
            // by the next OnEnable.
            CancelInvoke("pisca");
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
