/*
 * Lifts parts of the bottom bar above other UI by setting overrideSorting on nested canvases,
 * which makes each use its own sort order instead of its parent's. ShowAllAbove drives both the
 * panel and the texts, so setting it to false also lowers the texts; ShowOnlyTextsAbove changes
 * the texts alone.
 */
using UnityEngine;

namespace TorveRo.UI
{
    public class BottomElements : MonoBehaviour
    {
        [SerializeField]
        private Canvas panelAndButtons;

        [SerializeField]
        private Canvas texts;

        [SerializeField]
        private Canvas button7;

        public bool ShowAllAbove
        {
            set
            {
                ShowOnlyTextsAbove = value;
                panelAndButtons.overrideSorting = value;
            }
        }

        public bool ShowOnlyTextsAbove
        {
            set
            {
                texts.overrideSorting = value;
            }
        }

        public bool ShowButton7Above
        {
            get
            {
                return button7.overrideSorting;
            }
            set
            {
                button7.overrideSorting = value;
            }
        }
    }
}
