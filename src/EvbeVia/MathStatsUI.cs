/*
 * Stats panel showing the player's money in and out, the balance and the payout percentage; the S
 * key toggles it, and its texts refresh every frame while it is visible. It can also add 1000
 * credits through the normal external-credit path, and it can reset every counter in both the
 * player and game databases.
 */
using EvbeVia.TorveRo;
using EvbeVia.TorveRo.Gameplay;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia {
    public class MathStatsUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject root;
		[SerializeField]
		private GameController controller;
		[SerializeField]
		private Text entrada;
		[SerializeField]
		private Text saida;
		[SerializeField]
		private Text saldo;
		[SerializeField]
		private Text porcentagem;

		private void Update () 
        {
			if(Input.GetKeyDown(KeyCode.S)) {
				Toggle();
			}

            if (root.activeSelf)
            {
				UpdateTexts();
			}
		}
		
		public void Toggle() {
            root.SetActive(!root.activeSelf);
        }
		
		public void InsertCredits() {
			int credits = 1000;
			Databases.Player.IncreaseCreditsFromExternal(credits);
		}

		private void UpdateTexts() {
			EvbeVia.TorveRo.Database torveRo = Databases.TorveRo;

			int eValue = Databases.Player.GetInt("EvbeVia-Entrada");
			int sValue = Databases.Player.GetInt("EvbeVia-Saida");
            int cValue = eValue - sValue;

			// The payout percent is money out over money in, rounded, so 150 out of 200 gives 75.
			// With zero entrada the division yields NaN or infinity, which is shown as ---.
			float p= (((float)sValue / (float)eValue)*100);
            p = Mathf.Round(p);

			entrada.text = eValue.ToString();
			saida.text = sValue.ToString();
			saldo.text = cValue.ToString();


			if (!float.IsNaN(p) && !float.IsInfinity(p))
			{
                porcentagem.text = p.ToString() + "%";
			}else{
                porcentagem.text = "---";
			}
		}

		public void OnResetButtonClick()
		{
			PlayerDatabase playerRegistry = Databases.Player;
			EvbeVia.TorveRo.Database torveRoRegistry = Databases.TorveRo;

            torveRoRegistry.SetInt("Rodada", 0);
			torveRoRegistry.SetInt("DobraLose", 0);
			torveRoRegistry.SetInt("DobraWin", 0);

            playerRegistry.SetInt("EvbeVia-Entrada", 0);
            playerRegistry.SetInt("EvbeVia-Saida", 0);
            torveRoRegistry.SetInt("Premiado", 0);
            torveRoRegistry.SetInt("Apostado", 0);
			torveRoRegistry.SetInt("PremiadoVirtual", 0);
			torveRoRegistry.SetInt("ApostadoVirtual", 0);
			torveRoRegistry.SetInt("IncrementoAcumulado", 0);

			for(int i=1; i <= 40; i++)
			{
				torveRoRegistry.SetIncJP(i, 0);
				torveRoRegistry.SetIncFG(i, 0);
				torveRoRegistry.SetIncLW(i, 0);
			}

			torveRoRegistry.SetFloat("IncAcumulado", 0f);

            playerRegistry.SetInt("EvbeVia-Credits", 0);
        }
	}
}
