using UnityEngine;

namespace TorveRo.Gameplay
{
	/// <summary>
	/// Halloween jackpot, started by ShowPrizesState once ten pumpkins are thrown: the player moves
	/// over the items (key G, button 5) and picks one (key B, button 7, or the countdown). The pick
	/// shows the jackpot that ShowPrizesState drew ("nextJack": 0 Mini, 1 Minor, 2 Major, 3 Grand),
	/// lowered while it is above the jackpot pool; it pays that jackpot, which goes back to its
	/// minimum.
	/// </summary>
	public class FakeJackpotHM : PickItemState
	{
		[SerializeField] private string[] jackpotNames = { "MINI", "MINOR", "MAJOR", "GRAND" };

		protected override int Draw(out string text)
		{
			GameController controller = references.controller;
			int jack = PlayerPrefs.GetInt("nextJack", 0);
			// ShowPrizesState only starts this when the pool covers the Mini jackpot. JackPrizes are
			// raw units; the pool (GetIncJackpot2, decJpt) counts credits.
			while (jack > 0 && controller.JackPrizes[jack] / variaveis.CurrentGameCoin > references.jackpotRaffler.GetIncJackpot2())
				jack--;

			// The jackpot texts show (value / 100) * pctAcum / coin credits: that, in raw units.
			int prize = (controller.JackPrizes[jack] / 100) * controller.pctAcum[controller.Bet];
			references.jackpotRaffler.decJpt(prize / variaveis.CurrentGameCoin);
			controller.ResetJackPrize(jack);

			text = jackpotNames[jack] + " " + prize / variaveis.CurrentGameCoin;
			return prize;
		}
	}
}
