/*
 * Connects the game's credit storage to an external game server and to the machine's buttons.
 * Start subscribes to player-database events and the credit listener, restores a pending entrada,
 * and hooks all seven game buttons and the jackpot start button so that any press resets server
 * activity. It then starts a polling coroutine. Every half second the coroutine reads the server's
 * value and clears it, adding positive amounts as external credits and running the two-step
 * CashOut on -7. OnDestroy undoes the subscriptions made in Start, so the two methods must stay in
 * step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorveRo;
using TorveRo.Gameplay;
using TorveRo.UI;

namespace TorveRo {
	public class IntegratorB : MonoBehaviour {
		[SerializeField]
		private GameController gameController;
		[SerializeField]
		private GameObject cashOutScreen;
		[SerializeField]
		private ConfigureState configureState;
		[SerializeField]
		private KeyboardInput keyboardInput;
		private ServerGame serverGame;

		private JackpotState jackpotState;
        private List<GameButtonMilionario> gameButtons;

		private void Start() {
			
			serverGame = this.GetComponent<ServerGame>();

			Databases.Player.RegisterIntUpdateListener("EvbeVia-Credits", OnCreditsUpdate);

			Database registry = new Database();
			// The accumulated value is scaled by 100 and the int cast truncates it, so 12.345
			// becomes 1234.
			configureState.JackpotMax = (int)(registry.GetAcumulado(4) * 100);
			// Creditos pelo teclado conforme a configuracao do menu
			keyboardInput.CreditsEnabled = registry.GetCreditosPorTeclado();

			// Seeds the player credit key from the global credit count, and OnCreditsUpdate copies
			// later updates of this key back to GlobalDatabase.
			Databases.Player.SetInt("EvbeVia-Credits", GlobalDatabase.Instance.Credits);

			Databases.Player.OnIncreaseCreditsFromExternal += OnIncreaseCreditsFromExternal;
			Databases.Player.OnRemoveAllCreditsFromExternal += OnRemoveAllCreditsFromExternal;

			RescuePendingEntrada();

            var references = gameController.References;

            gameButtons = new List<GameButtonMilionario>
            {
                references.buttons.button1,
			    references.buttons.button2,
			    references.buttons.button3,
			    references.buttons.button4,
			    references.buttons.button5,
                references.buttons.button6,
			    references.buttons.button7
            };

            gameButtons.ForEach(a => a.OnClick += GameButton_OnClick);
			// Button 7 also accepts a long press, which leads to the same activity reset.
			gameButtons[6].GetComponent<ButtonLongPress>().onLongPress.AddListener(GameButton_OnClick);

			jackpotState = FindObjectOfType<JackpotState>();
			jackpotState.OnInitButtonClick += GameButton_OnClick;

			StartCoroutine(CheckServerGameProcess());
		}

		private void OnDestroy() {

			Databases.Player.UnregisterIntUpdateListener("EvbeVia-Credits", OnCreditsUpdate);

			Databases.Player.OnIncreaseCreditsFromExternal -= OnIncreaseCreditsFromExternal;
			Databases.Player.OnRemoveAllCreditsFromExternal -= OnRemoveAllCreditsFromExternal;

			gameButtons.ForEach(a => a.OnClick -= GameButton_OnClick);
			
			try {
				gameButtons[6].GetComponent<ButtonLongPress>().onLongPress.RemoveListener(GameButton_OnClick);
			}
			catch { }

			jackpotState.OnInitButtonClick -= GameButton_OnClick;
		}

		private void RescuePendingEntrada() {
			int entrada = GlobalDatabase.Instance.RescuePendingEntrada();
			// Only a positive pending amount is added to the entrada total; zero or less is
			// ignored.
			if(entrada > 0) {
				Debug.Log("Integrator - RescuePendingEntrada: " + entrada);
				Databases.Player.IncreaseInt("EvbeVia-Entrada", entrada);
			}
		}

		private void GameButton_OnClick() {
			serverGame.resetActivity();
		}

		private void OnCreditsUpdate(int a) {
			GlobalDatabase.Instance.Credits = a;
		}

		private void OnIncreaseCreditsFromExternal(int a) {
			serverGame.resetActivity();
			GlobalDatabase.Instance.IncreaseEntrada(a, 1);
		}

		private void OnRemoveAllCreditsFromExternal(int a) {
			serverGame.resetActivity();
			GlobalDatabase.Instance.CashOut(a);
		}

		private IEnumerator CheckServerGameProcess() {
			while(true) {
				yield return new WaitForSeconds(0.5f);

				int credits = (int)serverGame.getValor();

				// The server value is cleared right after it is read, so each amount is applied
				// only once.
				serverGame.resetValor();

				if(credits > 0) {
					Databases.Player.IncreaseCreditsFromExternal(credits);
				}
				else if(credits == -7) {
                    CashOut();
				}
			}
		}

		/// <summary>
		/// With credits present, the first call only shows the confirmation screen, and a second
		/// call while it is showing removes all credits and hides it. Nothing happens at zero
		/// credits.
		/// </summary>
		public void CashOut() {
            if(Databases.Player.GetInt("EvbeVia-Credits") == 0) { return; }
			if(cashOutScreen.activeSelf == false) {
				cashOutScreen.SetActive(true);
				return;
			}

			Databases.Player.RemoveAllCreditsFromExternal();
			
			cashOutScreen.SetActive(false);
		}
	}
}
