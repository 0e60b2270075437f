using System.Collections.Generic;
using UnityEngine;

namespace TorveRo.Gameplay
{
	/// <summary>
	/// Halloween cauldron bonus, started by ShowPrizesState on a House prize: the player moves over
	/// the items (key G, button 5) and picks one (key B, button 7, or the countdown), which pays the
	/// bet times one of the multipliers; the draw keeps to those the payout control (Rtp) allows.
	/// </summary>
	public class CaldeiraoHM : PickItemState
	{
		[SerializeField] private int[] multipliers = { 10, 20, 30, 50, 100 };

		protected override int Draw(out string text)
		{
			int unit = references.controller.Bet * variaveis.CurrentGameCoin;
			var allowed = new List<int>();
			foreach (int m in multipliers)
				if (Rtp.PodePagar(unit * m)) allowed.Add(m);
			int multiplier = allowed.Count > 0 ? allowed[Random.Range(0, allowed.Count)] : multipliers[0];

			int prize = unit * multiplier;
			text = (prize / variaveis.CurrentGameCoin).ToString();
			return prize;
		}
	}
}
