/*
 * Fills the rank list once at Awake from the serialized playersList, writing each entry into the
 * child of playersContainer at the same index. The row at myselfIndex gets the alternate
 * background, and positions 1 to 3 show their medals. Coins are shown with thousandSeparator
 * between groups of three digits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
    public class RankWindowManager : MonoBehaviour
    {
        [Header("Configs")]
        [SerializeField] protected List<PlayerMilionario> playersList;
        [SerializeField] protected int myselfIndex;
        [SerializeField] protected string thousandSeparator;
        [Space]
        [Header("References")]
        [SerializeField] protected Transform playersContainer;	

        private void Awake()
        {
            // Each player fills the row with the same index in playersContainer.
            for (int i = 0; i < playersList.Count; i++)
            {
                PlayerMilionario player = playersList[i];
                // playersContainer needs at least as many children as playersList has entries, or
                // GetChild throws.
                RankPlayerPrefabHelper row = playersContainer.GetChild(i).GetComponent<RankPlayerPrefabHelper>();

                row.defaultBackground.SetActive(i != myselfIndex);
                row.myselfBackground.SetActive(i == myselfIndex);
                row.positionText.text = player.position.ToString();
                row.medalFirst.SetActive(player.position == 1);
                row.medalSecond.SetActive(player.position == 2);
                row.medalThird.SetActive(player.position == 3);
                row.photoImage.sprite = player.photo;
                row.nameText.text = player.name;
                row.levelText.text = player.level.ToString();
                row.coinsText.text = formatCoins(player.coins);
            }
        }

		protected string formatCoins(int coins)
		{
			var stringCoins = coins.ToString();
			var i = 0;
			string newStringCoins = string.Empty;
			for (int a = stringCoins.Length - 1; a >= 0; a--)
			{
				i++;
				// Walking back from the last digit, every fourth digit starts a new group, so
				// 1234567 with "." becomes 1.234.567.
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
