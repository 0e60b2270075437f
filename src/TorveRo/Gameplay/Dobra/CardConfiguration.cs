/*
 * Plain data pairing a suit with an unvalidated card number.
 */
using UnityEngine;

namespace TorveRo.Gameplay.Dobra
{
	public class CardConfiguration
	{
		public SuitMilionario suit;
		public int number;
	}
}
