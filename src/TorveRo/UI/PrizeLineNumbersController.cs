/*
 * Collects every PrizeLineNumber under this object in Awake and applies a list of state updates to
 * them by line number.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TorveRo.UI
{
    public class PrizeLineNumbersController : MonoBehaviour
    {
        private List<PrizeLineNumber> prizeLineNumbers;
        private List<int> selectedLineNumbers;


        public List<int> Selected
        {
            // Copies the given list, so later changes by the caller do not affect the stored
            // selection.
            set { selectedLineNumbers = new List<int>(value); }
        }

        private void Awake()
        {
            prizeLineNumbers = new List<PrizeLineNumber>();
            prizeLineNumbers.AddRange(GetComponentsInChildren<PrizeLineNumber>());

            selectedLineNumbers = new List<int>();
        }

        public void UpdateState(List<PrizeLineNumberUpdate> updates)
        {
            foreach(PrizeLineNumberUpdate update in updates)
            {
                // Numbers are 1-based: number 1 is the first component found in hierarchy order,
                // and a number outside 1 to count throws.
                PrizeLineNumber prize = prizeLineNumbers[update.number - 1];
                prize.CurrentState = update.newState;
            }
        }

    }
}
