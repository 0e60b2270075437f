using System;
using TorveRo.Gameplay;
using TorveRo.Gameplay.Dobra;

namespace TorveRo.Raffler {
	public class DobraRaffler : AbstractRaffler {
		public CardConfiguration GetConfiguration(CardConfiguration current, DobraState.Bid bid, DobraState.Multiplication multiplication) {
			CardConfiguration configuration = new CardConfiguration();
			int value = current.number;
			int lose = GameDatabase.GetInt("DobraLose");
			int win = GameDatabase.GetInt("DobraWin");
			int variacao = lose - win;
			Boolean usuarioGanha = false;
			// The suit is drawn on its own, before and apart from the win decision. Only the
			// number decides the round.
			int randomSuit = UnityEngine.Random.Range(0, 4);
			if (randomSuit == 0) {
				configuration.suit = SuitMilionario.Spade;
			} else if (randomSuit == 1) {
				configuration.suit = SuitMilionario.Heart;
			} else if (randomSuit == 2) {
				configuration.suit = SuitMilionario.Diamond;
			} else {
				configuration.suit = SuitMilionario.Club;
			}

			// With no history (both counters zero), a win is allowed only while the multiplied
			// stake is within Controller.Aumento (credits; Gain is in raw units).
			if (lose == 0 && win == 0 && Controller.Gain / variaveis.CurrentGameCoin * (int)multiplication <= Controller.Aumento) {
				usuarioGanha = true;
			}
			// A win is also allowed when losses minus wins already cover the stake. For example,
			// lose 500, win 300 and a stake of 150 allows a win.
			if (variacao >= Controller.Gain * (int)multiplication) {
				usuarioGanha = true;
			}
			// Any one of the three checks is enough to allow a win.
			if (getPerce(Controller.Gain * (int)multiplication) < 70) {
				usuarioGanha = true;
			}
			if (!usuarioGanha) {
				if (bid == DobraState.Bid.Greater) {
					// Unity's int Range excludes its max, so this gives 1..value-1 and 42 gives
					// value+1..13.
					configuration.number = UnityEngine.Random.Range(1, value);
				} else if (bid == DobraState.Bid.Smaller) {
					configuration.number = UnityEngine.Random.Range(value + 1, 14);
				}
			} else {
				// An allowed win is still only a 50/50 draw. A refused win always loses.
				randomSuit = UnityEngine.Random.Range(0, 100);
				if (randomSuit < 50) {
					usuarioGanha = true;
					if (bid == DobraState.Bid.Greater) {
						configuration.number = UnityEngine.Random.Range(value + 1, 14);
					} else if (bid == DobraState.Bid.Smaller) {
						configuration.number = UnityEngine.Random.Range(1, value);
					}
				} else {
					usuarioGanha = false;
					if (bid == DobraState.Bid.Greater) {
						configuration.number = UnityEngine.Random.Range(1, value);
					} else if (bid == DobraState.Bid.Smaller) {
						configuration.number = UnityEngine.Random.Range(value + 1, 14);
					}
				}
			}
			// The multiplied stake goes to DobraWin, but a loss adds half of it to DobraLose. With
			// Gain 10 and Four, a win adds 40 and a loss adds 20. Fifty adds Gain*16.
			if (usuarioGanha) {
				GameDatabase.IncreaseInt("DobraWin", Controller.Gain * (int)multiplication);
			} else if (!usuarioGanha) {
				switch (multiplication) {
				case DobraState.Multiplication.Two:
					GameDatabase.IncreaseInt("DobraLose", Controller.Gain);
					break;
				case DobraState.Multiplication.Four:
					GameDatabase.IncreaseInt("DobraLose", Controller.Gain * 2);
					break;
				case DobraState.Multiplication.Eight:
					GameDatabase.IncreaseInt("DobraLose", Controller.Gain * 4);
					break;
				case DobraState.Multiplication.Sixteen:
					GameDatabase.IncreaseInt("DobraLose", Controller.Gain * 8);
					break;
				case DobraState.Multiplication.Fifty:
					GameDatabase.IncreaseInt("DobraLose", Controller.Gain * 16);
					break;
				}
			}
			return configuration;
		}
	}
}
