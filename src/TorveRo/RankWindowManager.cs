using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
    public class RankWindowManager : MonoBehaviour
    {
        [Header("Configs")]
        [SerializeField] protected List<PlayerMilionario> playersList;
        /// <summary>
        /// Index in playersList of the player's own entry.
        /// </summary>
        [SerializeField] protected int myselfIndex;
        [SerializeField] protected string thousandSeparator;
        [Space]
        [Header("References")]
        [SerializeField] protected Transform playersContainer;	

		protected string formatCoins(int coins)
		{
			var stringCoins = coins.ToString();
			var i = 0;
			string newStringCoins = string.Empty;
			// Walks the digits right to left and puts a separator before every fourth one: 1234567
			// becomes 1,234,567 with ",".
			for (int a = stringCoins.Length - 1; a >= 0; a--)
			{
				// A negative number's minus sign is counted as a digit too.
				i++;
				if (i == 4)
				{
					i = 1;
					newStringCoins = thousandSeparator + newStringCoins;
				}

				newStringCoins = stringCoins.ToCharArray()[a] + newStringCoins;
			}

			return newStringCoins;
		}
    }
}
