/*
 * Fills a store's offer items from the inspector list and shows an info popup with an optional
 * coin reward. Awake writes each offer's formatted coins and price into the OfferPrefabHelper at
 * the same child index of offerContainer. It also marks the best-seller and best-price items.
 * OnEnable and OnDisable call a matching pair of listener methods. Coins are grouped with
 * thousandSeparator, and prices are written after priceValuePrefix with a comma and two decimal
 * places.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;

namespace TorveRo
{
    public class StoreWindowManager : MonoBehaviour
    {
        [Header("Configs")]
        [SerializeField] protected List<Offer> offerList;
        /// <summary>
        /// These are indexes into offerList for the item showing each icon; a value that matches no
        /// offer leaves that icon hidden on every item.
        /// </summary>
        [SerializeField] protected int bestSellerIndex;
        [SerializeField] protected int bestPriceIndex;
        [SerializeField] protected string priceValuePrefix;
        [SerializeField] protected string thousandSeparator;

        [Space]
        [Header("References")]
        [SerializeField] protected Transform offerContainer;

        [Space]
        [Header("Popup")]
        [SerializeField] protected GameObject InfoPopup;

        [Space]
        [Header("Popup")]
        [SerializeField] protected GameObject coinsObj;
        [SerializeField] protected GameObject infoCoinRoot;
        [SerializeField] protected Text InfoTitleText;
        [SerializeField] protected Text InfoSubtitleText;
        [SerializeField] protected Text infoCoinText;

        [SerializeField] protected GameObject StorePopup;

        private void Awake()
        {
            // Each offer fills the item with the same index in offerContainer.
            for (int i = 0; i < offerList.Count; i++)
            {
                // offerContainer must have at least offerList.Count children, each with an
                // OfferPrefabHelper.
                OfferPrefabHelper offer = offerContainer.GetChild(i).GetComponent<OfferPrefabHelper>();

                offer.coinsText.text = formatCoins(offerList[i].coins);
                offer.priceText.text = formatPrice(offerList[i].price);
                offer.bestSellerIcon.SetActive(i == bestSellerIndex);
                offer.bestPriceIcon.SetActive(i == bestPriceIndex);
            }
        }

        private void ShowPopUp(string popUpTitle, string popUpSubitle, int coinReward)
        {
            InfoTitleText.text = popUpTitle;
            InfoSubtitleText.text = popUpSubitle;

            // A positive reward shows the coin block with its amount; zero or less hides it.
            // coinsObj is optional and checked before use, while infoCoinRoot and infoCoinText
            // must be set.
            if (coinReward > 0)
            {

                if (coinsObj)
                {
                    coinsObj.SetActive(true);
                }

                infoCoinRoot.SetActive(true);

                infoCoinText.text = coinReward.ToString();
            }
            else
            {
                if (coinsObj)
                {
                    coinsObj.SetActive(false);
                }

                infoCoinRoot.SetActive(false);
            }

            InfoPopup.SetActive(true);
        }

        public void HidePopUp()
        {
            InfoPopup.SetActive(false);
        }

        private void OnEnable()
        {
            ListenPurchaseManager();
        }

        private void OnDisable()
        {
            DoNotListenPurchaseManager();
        }

        public void Purchase(string offerId)
        {
        }

        #region Plugin listening

        public void ListenPurchaseManager()
        {
        }

        public void DoNotListenPurchaseManager()
        {
        }
        #endregion

        #region Format methods

        /// <summary>
        /// Walks the digits from right to left and puts thousandSeparator before every fourth digit
        /// from the right. With 1234567 and a separator of ".", the result is 1.234.567; values
        /// under 1000 come back unchanged.
        /// </summary>
        protected string formatCoins(int value)
        {
            string valueFormated = value.ToString();

            int countBetweenDots = 0;
            string result = string.Empty;

            for (int i = valueFormated.Length - 1; i >= 0; i--)
            {
                countBetweenDots++;

                if (countBetweenDots == 4)
                {
                    countBetweenDots = 1; //define que o próximo número começa a contar do 1 para não acumular o valor 2 vezes, quando tiver o mesmo valor no 2o número

                    result = thousandSeparator + result;
                }

                result = valueFormated.ToCharArray()[i] + result;
            }

            return result;
        }

        protected string formatPrice(float value)
        {
            // The invariant culture writes the decimal mark as '.' on every device, so the checks
            // below can find it.
            string valueFormated = value.ToString(CultureInfo.InvariantCulture);

            // For example, 5 becomes 5,00; 2.5 gets a trailing zero as 2.50 and then becomes 2,50;
            // 9.99 already has two places and becomes 9,99.
            if (!valueFormated.Contains("."))
            {
                valueFormated += ",00";
            }
            else
            {
                string priceCents = valueFormated.Split('.')[1];

                if (priceCents.Length == 1)
                {
                    valueFormated += "0";
                }
            }

            valueFormated = valueFormated.Replace('.', ',');

            // The prefix is placed in front exactly as given, with no space added.
            return priceValuePrefix + valueFormated;
        }


        #endregion

    }

}
