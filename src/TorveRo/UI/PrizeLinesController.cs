using System.Collections.Generic;
using UnityEngine;

namespace TorveRo.UI
{
    public class PrizeLinesController : MonoBehaviour
    {
        [SerializeField]
        private List<GameObject> lineSprites;

        /// <summary>
        /// Line numbers start at 1; only the matching sprite is kept active, and an out-of-range
        /// line hides them all.
        /// </summary>
        public void Show(int line)
        {
            gameObject.SetActive(true);

            for (int i = 0; i < lineSprites.Count; i++)
            {
                lineSprites[i].SetActive(i == (line - 1));
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
