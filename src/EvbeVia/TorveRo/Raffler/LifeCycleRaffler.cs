using UnityEngine;
using System.Globalization;
using System;

namespace TorveRo.Raffler{
	public class LifeCycleRaffler : AbstractRaffler {

		private void Awake(){
			// Any exception is swallowed, and the steps after the failing one do not run.
			try{
				PlayerDatabase = Databases.Player;
				GameDatabase = Databases.TorveRo;
				Databases.Player.RegisterIntIncreaseListener("EvbeVia-Entrada", OnIncreaseEntrada);
				// The stored difficulty defaults to 70 and is kept within 60..90.
				Databases.Player.SetInt("EvbeVia-PerceConf",Mathf.Clamp(PlayerPrefs.GetInt("hallo-dificul",70),60,90));
				VerificaIncrementos();
			}catch{ }
		}

		private void OnIncreaseEntrada (int value)
		{
		}


		private void ajustaLeitura(){
			int entrada = PlayerDatabase.GetInt ("EvbeVia-Entrada");
			int cred = PlayerDatabase.GetInt("EvbeVia-Credits");
			int perce;
			if(cred > 100000)
				perce = 90;
			else
				perce = 30;
			// For example, entrada 1000 and cred 0 give 300. The Saida value is written only when
			// entrada exceeds that amount.
			int saidaCorrigida =(int)(((entrada + cred) * perce) / 100);
			if (entrada > saidaCorrigida) {
				Databases.Player.SetInt ("EvbeVia-Saida", saidaCorrigida);
			}
		}

		// Update is called once per frame
		 
		void Update () {
		}

		/// <summary>
		/// Stored values are in cents and are shown divided by 100 as pt-BR currency. When cash or
		/// a bid total is zero, the float percentages come out as infinity or NaN.
		/// </summary>
		void balance(){
			NumberFormatInfo provider = new CultureInfo("pt-BR", false).NumberFormat;
			float cash = PlayerDatabase.GetInt ("EvbeVia-Entrada");
			float pay = Databases.Player.GetInt ("EvbeVia-Saida");
			float paid = GameDatabase.GetInt ("Premiado");
			float bid = GameDatabase.GetInt ("Apostado");
			float paid2 = GameDatabase.GetInt ("PremiadoVirtual");
			float bid2 = GameDatabase.GetInt ("ApostadoVirtual");

			float saldo = cash - pay; //oficial
			float bidbalance = bid - paid; //oficial
			float bidbalance2 = bid2-paid2; //parcial
			float p = pay / cash *100; //oficial
			float rj = paid / bid *100; //oficial
			float rj2 = paid2 / bid2 *100; //parcial

			float ibal = GetIncJackpot ();
			float fbal = GetIncFreeGame ();
			float wbal = GetIncLuckyWheel ();


			Debug.Log("Entrada Oficial........: " + ((cash/100)).ToString("C", provider));
			Debug.Log("Saida Oficial..........: " + ((pay/100)).ToString("C", provider));
			Debug.Log("Saldo Oficial..........: " + ((saldo/100)).ToString("C", provider));
			Debug.Log("Percentual Oficial.....: " + Math.Round(p,2));
			Debug.Log("Apostado Oficial.......: " + (bid/100).ToString("C", provider));
			Debug.Log("Premiado Oficial.......: " + (paid/100).ToString("C", provider));
			Debug.Log("Saldo Apostas Oficial..: " + (bidbalance/100).ToString("C", provider));
			Debug.Log("Rejogo Oficial.........: " + Math.Round(rj,2));
			Debug.Log("Apostado Parcial.......: " + (bid2/100).ToString("C", provider));
			Debug.Log("Premiado Parcial.......: " + (paid2/100).ToString("C", provider));
			Debug.Log("Saldo Apostas Parcial..: " + (bidbalance2/100).ToString("C", provider));
			Debug.Log("Rejogo Parcial.........: " + Math.Round(rj2,2));
			Debug.Log("Incremento Jackpot.....: " + (ibal/100).ToString("C", provider));
			Debug.Log("Incremento FreeGame....: " + (fbal/100).ToString("C", provider));
			Debug.Log("Incremento LuckWhell...: " + (wbal/100).ToString("C", provider));
		}

		private void zera_banco(){
			GameDatabase.SetInt("Rodada",0);
			GameDatabase.SetInt("DobraLose",0);
			GameDatabase.SetInt("DobraWin",0);
			Databases.Player.SetInt("EvbeVia-Entrada",0);
			// Reset writes 100, outside the 60..90 range Awake enforces. The value stays until the
			// next Awake clamps it again.
			Databases.Player.SetInt("EvbeVia-PerceConf",100);
			Databases.Player.SetInt("EvbeVia-Saida",0);
			GameDatabase.SetInt("Premiado",0);
			GameDatabase.SetInt("Apostado",0);
			GameDatabase.SetInt("PremiadoVirtual",0);
			GameDatabase.SetInt("ApostadoVirtual",0);
			GameDatabase.SetInt("IncrementoAcumulado",0);
			GameDatabase.SetInt("LastFreeGame",0);
			GameDatabase.SetInt("LastJackpot",0);
			GameDatabase.SetInt("LastLuckyWheel",0);
			// Pool slots are indexed 1 to 40, and VerificaIncrementos walks the same range.
			for(int i=1; i <= 40;i++){
				GameDatabase.SetIncJP(i,0);
				GameDatabase.SetIncFG(i,0);
				GameDatabase.SetIncLW(i,0);
			}
			GameDatabase.SetFloat("IncAcumulado",0);
			Databases.Player.SetInt("EvbeVia-Credits",0);
		}

		/// <summary>
		/// Negative pool slots are raised to zero at startup, while positive ones are kept.
		/// </summary>
		private void VerificaIncrementos(){
			//verifica jackpot, freegame e luckyvheel
			for(int i=1; i <= 40;i++){
				if (GameDatabase.GetIncJP(i) < 0) {
					GameDatabase.SetIncJP(i,0);
				}
				if (GameDatabase.GetIncFG(i) < 0) {
					GameDatabase.SetIncFG(i,0);
				}
				if (GameDatabase.GetIncLW(i) < 0) {
					GameDatabase.SetIncLW(i,0);
				}
			}
		}
	}
}
