/*
 * Holds references to one offer row's coin and price texts and its two badge icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
    public class OfferPrefabHelper : MonoBehaviour
    {
        [Header("References")]
        public Text coinsText;
        public Text priceText;
        public GameObject bestSellerIcon;
        public GameObject bestPriceIcon;
    }
}
