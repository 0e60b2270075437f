/*
 * Applies a serialized sorting layer and order to the object's Renderer, also in the editor. An
 * invalid layer ID falls back to the first defined sorting layer, and the order is clamped to zero
 * or more.
 */
using UnityEngine;

namespace Jaltalor
{
    [ExecuteInEditMode]
    public class SpriteText : MonoBehaviour
    {
        [SerializeField]
        private int sortingOrder = default;

        [SerializeField]
        private int sortingLayerID = default;

        private Renderer rend = default;

        public int SortingLayerID
        {
            get => sortingLayerID; set
            {
                SortingLayer[] layers = SortingLayer.layers;
                // An unknown layer ID is replaced by the first layer's ID, and the result is then
                // pushed to the renderer.
                if (!SortingLayer.IsValid(value)) value = layers[0].id;
                sortingLayerID = value;

                RefreshSort();
            }
        }

        private int SortingOrder
        {
            get => sortingOrder; set
            {
                sortingOrder = Mathf.Max(0, value);

                RefreshSort();
            }
        }

        private void Start()
        {
            SortingLayer[] layers = SortingLayer.layers;
            if (!SortingLayer.IsValid(sortingLayerID)) sortingLayerID = layers[0].id;

            RefreshSort();
        }

        private void OnValidate()
        {
            sortingOrder = Mathf.Max(0, sortingOrder);
        }

        public void RefreshSort()
        {
            // The renderer is looked up lazily; without one, the values stay stored but are not
            // applied.
            if (!rend) rend = GetComponent<Renderer>();
            if (!rend) return;

            rend.sortingLayerID = SortingLayerID;
            rend.sortingOrder = SortingOrder;
        }
    }
}
