using System;
using TorveRo.Gameplay.FreeGame;

namespace TorveRo.Raffler {
	public class FreeGameRaffler : AbstractRaffler {
		public Repetition GetRepetition() {
			// The odds are 20% fifteen, 40% ten and 40% five.
			int rand = UnityEngine.Random.Range(0, 100);
			// Drawing a count always empties the free-game pool.
			SetIncFreeGame (0);
			if (rand < 20) {
				return Repetition.Fifteen;
			} else if (rand < 60) {
				return Repetition.Ten;
			} else {
				return Repetition.Five;
			}
		}

		public Multiplication GetMultiplication() {
			int rand = UnityEngine.Random.Range(0, 100);
			// The odds are X5 1% (only 5), X4 1% (only 10), X3 9% (11-19), X2 50% (20-69) and X1
			// the remaining 39%.
			if (rand == 5) {
				return Multiplication.X5;
			} else if (rand == 10) {
				return Multiplication.X4;
			} else if (rand > 10 && rand < 20) {
				return Multiplication.X3;
			} else if (rand >= 20 && rand < 70) {
				return Multiplication.X2;
			} else {
				return Multiplication.X1;
			}
		}

		/// <summary>
		/// Zero or negative multipliers leave the pool untouched. Otherwise the pool is lowered and
		/// floored at zero.
		/// </summary>
		public void Finalize(int multiplier) {
			if (multiplier > 0) {
				DecreaseIncFreeGame (multiplier);
				if (GetIncFreeGame () < 0) {
					SetIncFreeGame (0);
				}
			}
		}
	}
}
