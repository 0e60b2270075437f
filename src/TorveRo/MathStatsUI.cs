/*
 * Shows a hidden money-counter panel. Pressing S toggles root, and while root is visible every
 * frame rereads the input and output totals and shows the balance and payout percentage. Its
 * buttons can add 10000 credits or zero every counter in both databases.
 */
using UnityEngine;
using UnityEngine.UI;
using TorveRo.Gameplay;

namespace TorveRo
{
	public class MathStatsUI : MonoBehaviour
	{
		[SerializeField]
		private GameObject root;
		[SerializeField]
		private GameController controller;
		[SerializeField]
		private Text entrada, saida, saldo, porcentagem;

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.S))
				Toggle();

			if (root.activeSelf)
				UpdateTexts();
		}

		public void Toggle()
		{
			root.SetActive(!root.activeSelf);
		}

		public void InsertCredits()
		{
			var credits = 10000;
			// Goes through IncreaseCreditsFromExternal, so these credits also count toward Entrada
			// and raise that method's event.
			Databases.Player.IncreaseCreditsFromExternal(credits);
		}

		private void UpdateTexts()
		{
			var BELVAFENDatabase = Databases.TorveRo;
			// Input comes from the player database's Entrada key, while output is read from the
			// TorveRo database's Saida key.
			var entrada = Databases.Player.GetInt("EvbeVia-Entrada");
			var saida = BELVAFENDatabase.GetInt("Saida");
			var saldo = (entrada - saida);
			// Payout percentage: entrada 200 and saida 150 give 75. When entrada is 0, the
			// division gives NaN or infinity, which the check below turns into "---".
			var porcentagem = (((float)saida / (float)entrada)) * 100;
			porcentagem = Mathf.Round(porcentagem);

			this.entrada.text = entrada.ToString();
			this.saida.text = saida.ToString();
			this.saldo.text = saldo.ToString();

			if(!float.IsNaN(porcentagem) && !float.IsInfinity(porcentagem))
				this.porcentagem.text = porcentagem.ToString() + "%";
			else
				this.porcentagem.text = "---";
		}

		public void OnResetButtonClick()
		{
			var player = Databases.Player;
			var BELVAFENDatabase = Databases.TorveRo;

			BELVAFENDatabase.SetInt("Rodada", 0);
			BELVAFENDatabase.SetInt("DobraLose", 0);
			BELVAFENDatabase.SetInt("DobraWin", 0);
			player.SetInt("EvbeVia-Entrada", 0);
			BELVAFENDatabase.SetInt("EntradaVirtual", 0);
			BELVAFENDatabase.SetInt("Saida", 0);
			BELVAFENDatabase.SetInt("SaidaVirtual", 0);
			BELVAFENDatabase.SetInt("Premiado", 0);
			BELVAFENDatabase.SetInt("Apostado", 0);
			BELVAFENDatabase.SetInt("PremiadoVirtual", 0);
			BELVAFENDatabase.SetInt("ApostadoVirtual", 0);
			BELVAFENDatabase.SetInt("IncrementoAcumulado", 0);

			// Clears the JP, FG and LW increments for indices 1 through 40.
			for (int i = 1; i <= 40; i++)
			{
				BELVAFENDatabase.SetIncJP(i, 0f);
				BELVAFENDatabase.SetIncFG(i, 0f);
				BELVAFENDatabase.SetIncLW(i, 0f);
			}

			BELVAFENDatabase.SetFloat("IncAcumulado", 0f);
			player.SetInt("EvbeVia-Credits", 0);
		}
	}
}
