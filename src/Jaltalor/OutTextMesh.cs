/*
 * Shows an integer on this object's TextMesh, fetching the component on first use and caching it.
 */
using UnityEngine;

namespace Jaltalor
{
    public class OutTextMesh : MonoBehaviour
    {
        private TextMesh text = default;

        public void IntToText(int value) => SetText(value.ToString());

        private void SetText(string value)
        {
            if (!text) text = GetComponent<TextMesh>();
            if (text) text.text = value;
        }
    }
}
