/*
 * Shows an integer on the Text component of the same object, fetched on first use and cached.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Jaltalor
{
    public class OutText : MonoBehaviour
    {
        private Text text = default;

        public void IntToText(int value) => SetText(value.ToString());

        private void SetText(string value)
        {
            if (!text) text = GetComponent<Text>();
            if (text) text.text = value;
        }
    }
}
