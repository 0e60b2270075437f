using System;
using TorveRo.Gameplay.Jackpot;

namespace TorveRo.Raffler {
	public class JackpotRaffler : AbstractRaffler
    {
		private const int RESULTS_AMOUNT = 16;

		private int contador;
		private int prize;

		private int[] multipliers;

		private Result[] current;

		private void Awake()
		{
			// These thirteen values fill slots 0-12 in StartNew, so their count must stay at 13.
			multipliers = new int[]{2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 8, 9, 10};
			this.prize = 0;
			this.current = new Result[RESULTS_AMOUNT];
			for (int i = 0; i < RESULTS_AMOUNT; i++) 
			{
				this.current[i] = new Result();
			}
		}

		public void StartNew()
		{
			this.contador = 0;
			this.prize = 0;
			// Slots 0-12 are prizes and 13-15 the special tiles, which fills all RESULTS_AMOUNT
			// entries.
			for (int i = 0; i <= 12; i++) 
			{
				this.current[i].type = Result.Type.Win;
				this.current[i].winReward = Controller.Aumento * this.multipliers[i];
			}
			this.current[13].type = Result.Type.Restart;
			this.current[14].type = Result.Type.GrandWheel;
			this.current[15].type = Result.Type.Exit;
			this.Randomize(ref this.current);
			LogJogada.instance.bonusMilionario[0] = 0;
		}

		public Result GetResult(int position)
		{
			Result resultado = this.current[position];
			// On the first pick the board is reshuffled until this position holds a Win, so the
			// first pick always pays.
			if (this.contador == 0) {
				if (resultado.type == Result.Type.Exit || resultado.type == Result.Type.Restart || resultado.type == Result.Type.GrandWheel) {
					do {
						this.Randomize(ref this.current);
						resultado = this.current[position];
					} while (resultado.type == Result.Type.Exit || resultado.type == Result.Type.Restart || resultado.type == Result.Type.GrandWheel);
				}
			}

			Check(resultado);
			if (resultado.type == Result.Type.Win) {
				this.prize += this.current [position].winReward;
				// The log holds the round's running total. Rewards of 20 then 30 log 20, then 50.
				LogJogada.instance.bonusMilionario[0] = this.prize;
			}
			if (resultado.type == Result.Type.Exit) {
				// The pool pays the round's accumulated prize once, on Exit, and is floored at zero.
				DecreaseIncJackpot (this.prize);
				this.prize = 0;
				if (GetIncJackpot () < 0) {
					SetIncJackpot (0);
				}
			}

			this.contador ++;
			return resultado;
		}
			
		/// <summary>
		/// The Result object inside current is changed in place, so the change stays on the board.
		/// </summary>
		private void Check(Result resultado){
			if (this.contador > 0) {
				// After the first pick, any pick made while the pool (credits) is below Controller.Gain
				// (raw units) becomes Exit (the Grand Wheel card stands: JackpotState runs the wheel).
				if (Controller.Gain / variaveis.CurrentGameCoin > GetIncJackpot ()) {
					resultado.type = Result.Type.Exit;
				}
			}
		}
	}
}
