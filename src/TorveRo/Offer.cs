using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
	/// <summary>
	/// Serializable store entry: coin amount, price, buy button and code.
	/// </summary>
	[System.Serializable]
    public class Offer
    {
        public int coins;
        public float price;
        public Button buyButton;
		public string code;
    }
}
