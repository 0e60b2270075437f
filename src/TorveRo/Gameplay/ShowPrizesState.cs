/*
 * Decides what follows once prizes are shown: a jackpot, free game, special bonus, fake jackpot,
 * or leaving Double/Take to the player. OnEnable reads the controller's EarnedPrizes, the jackpot
 * pool and the PlayerPrefs counters "abs", "nextJack" and "vez_do_tigre", which persist across
 * plays and gate the fake jackpot and tiger bonus. It then branches on PreviousState: the reel
 * path, a return from a bonus state, or a return from FreeGameState. Each branch either starts a
 * short announcement coroutine that ends in ChangeState, or opens buttons and waits. Finally the
 * slots and prize-line numbers are shaded to show which prizes won.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TorveRo.UI;
using UnityEngine;

namespace TorveRo.Gameplay {

    public class ShowPrizesState : State {
        /// <summary>
        /// Delays in seconds before auto-take, before the jackpot and free-game states, and before
        /// moving on after or during a free game.
        /// </summary>
        [SerializeField] float timeToAutoTake = 2;
        [SerializeField] float timeToStartJackpot = 3;
        [SerializeField] float timeToStartFreeGame = 3;
        [SerializeField] float timeToContinueAfterFreeGame = 1;
        [SerializeField] float freeGameTimeToRewardingState = 2.5f;
        [SerializeField] float screenFreeGamePrizeToChoosingState = 4.08f;

        [SerializeField] int minRewardToPlaySpecialSound = 2500;
        [SerializeField] int minRewardToShowWoman = 5000;
        [SerializeField] int minRewardToShowMan = 10000;

        State dobraState;
		State jackpotState;
		State BonusTigreState;
		State calderonState;
		State fakeJack;
		State aboboraState;
		State freeGameState;
		State choosingState;
		private int vez = 0;
		public CaldLevel caldLevel;

        /// <summary>
        /// Figures that get the great-prize sound in TryToStartSpecialSound, but only when no Man
        /// prize was earned.
        /// </summary>
        List<Figure> greatFigures;

        protected override void Awake() {
            base.Awake();
            dobraState = GetComponent<DobraState>();
            jackpotState = GetComponent<JackpotState>();
			freeGameState = GetComponent<FreeGameState>();
			choosingState = GetComponent<ChoosingState>();
			// The CaldeiraoHM and BonusTigreST states are fetched only in their matching mode and
			// stay null otherwise. The specialOne branch checks the same isHallo/isTiger flags
			// before starting either one.
			if (references.controller.isHallo && !references.controller.isTiger) calderonState = GetComponent<CaldeiraoHM>();
			if (references.controller.isHallo && references.controller.isTiger) BonusTigreState = GetComponent<BonusTigreST>();
			fakeJack = GetComponent<FakeJackpotHM>();
			aboboraState = GetComponent<ThrowPumpkins>();

			greatFigures = new List<Figure> { Figure.House, Figure.Ship, Figure.Airplane, Figure.Girl, Figure.Man };
        }
		
		/// <summary>
		/// Ratio of the "Premiado" count to the "Apostado" count. This is float division, so a zero
		/// "Apostado" gives infinity or NaN rather than an exception.
		/// </summary>
		private float getRejogo()
		{
			float total = PlayerPrefs.GetInt("Apostado");
			float prems = PlayerPrefs.GetInt("Premiado");
			return prems / total;
		}
        protected override void OnEnable() {

            // Rebuilt empty on every entry, so only this play's Man slots are collected below.
            references.controller.Aboboras = new List<SlotIndex>();
            references.controller.Aboboras.Clear();
            bool aboboras = false, fakeJackpot = false, specialOne = false;

            base.OnEnable();
            // freeGameEarned ignores FreeGame prizes won while a free game is already running, so
            // that session is not started again.
            bool jackpotEarned = references.controller.EarnedPrizes.Exists(a => a.PrizeInfo.Figure == Figure.Jackpot);
            bool freeGameEarned = references.controller.EarnedPrizes.Exists(a => a.PrizeInfo.Figure == Figure.FreeGame && !references.freeGameController.Enabled);
            bool luckyWheelEnabled = references.startRaffler.RunLuckyWheel;

			if (references.controller.isHallo) {
				//Nova condição para os ganhos Especiais!
				specialOne = references.controller.EarnedPrizes.Exists(a => a.PrizeInfo.Figure == Figure.House);

				// In this mode, Man prizes start the pumpkin throw and add to the persistent "abs"
				// meter that can lead to a fake jackpot.
				aboboras = references.controller.EarnedPrizes.Exists(a => a.PrizeInfo.Figure == Figure.Man);
				int senai = (int)(references.jackpotRaffler.GetIncJackpot2() / 10) - (150 * references.controller.Bet);

				// senai ends up as the pool's incremental value truncated to int; the tiger roll
				// only needs it to be above zero.
				senai = (int)references.jackpotRaffler.GetIncJackpot2();
				// In tiger mode with 25 lines, specialOne is re-rolled instead of coming from
				// House. It needs a positive pool, "vez_do_tigre" equal to 1, and Random.Range(1,
				// 100) > 30, which passes for 69 of its 99 possible values.
				if (references.controller.isTiger && (references.controller.PrizeLinesBet == 25))
				{
					specialOne = false;
					if (senai > 0 && (PlayerPrefs.GetInt("vez_do_tigre") == 1) && UnityEngine.Random.Range(1, 100) > 30)
						specialOne = true;
				}
				else if (!references.controller.isTiger) {
					Debug.LogError("setou");
					PlayerPrefs.SetInt("vez_do_tigre", 0);
				}
				{ 
					if (aboboras) {
						
						// Every slot of every Man prize is gathered onto the controller, so later
						// states can find where the pumpkins go.
						foreach (EarnedPrize ep in references.controller.EarnedPrizes)
						{
							if (ep.PrizeInfo.Figure == Figure.Man)
							{
								references.controller.Aboboras.AddRange(ep.SlotIndexes);
							}
						}
						Debug.Log("jogar aboboras");
						// Runs alongside whichever branch is chosen below. If this state is
						// disabled within the one-second wait, State.OnDisable's StopAllCoroutines
						// cancels it.
						StartCoroutine(JogaAbobora());
							// abs accumulates Man slots across plays. For example, a stored 7 plus
							// 3 new slots gives 10, which is enough for the abs > 9 test.
							int abs = PlayerPrefs.GetInt("abs", 0);
						abs += references.controller.Aboboras.Count;
						int nextJack = PlayerPrefs.GetInt("nextJack", 0);
						int pontAtual = ((int)references.jackpotRaffler.GetIncJackpot2());
						
						 // Assumes JackPrizes holds at least one entry (raw units; the pool counts credits).
						 int tigrepont = pontAtual - references.controller.JackPrizes[0] / variaveis.CurrentGameCoin;
						Debug.Log(tigrepont+" "+(int)references.jackpotRaffler.GetIncJackpot2() +" jack: "+ nextJack + " in free: "+references.freeGameController.Enabled);
						// A fake jackpot also requires no special bonus this play, no pending
						// tiger turn, and no running free game. Random.Range(0, 100) > 40 passes
						// for 59 of its 100 values.
						if (abs > 9 && !specialOne && PlayerPrefs.GetInt("vez_do_tigre") == 0 && tigrepont > 0 && UnityEngine.Random.Range(0, 100) > 40 && !references.freeGameController.Enabled)
						{

							fakeJackpot = true;
							abs = 0;
							// nextJack cycles 0, 1, 2, 3: after 3 the increment gives 4, which
							// resets to 0.
							nextJack++;
							if (nextJack > 3)
								nextJack = 0;
							PlayerPrefs.SetInt("nextJack", nextJack);
						}
						// caldLevel is an optional inspector reference; the meter display is
						// updated only when one is assigned.
						if (caldLevel) {
							caldLevel.refreshLevel(abs);
						}
						PlayerPrefs.SetInt("abs", abs);
						// A Man-only play with no gain, jackpot, free game or fake jackpot locks
						// all buttons. Two seconds later, enableAgain hands control to
						// ConfigureState.
						if (!fakeJackpot && references.controller.Gain == 0 && !jackpotEarned && !freeGameEarned)
						{
							Debug.Log("jdgbfuy");
							DisableAllButtons();
							Invoke("enableAgain", 2);
							PlayerPrefs.Save();
						}
					}
				}
			}
            // The branch order sets priority: a real jackpot beats a free game, which beats the
            // special bonus, which beats a fake jackpot. Take/Double are offered only when none of
            // them applies.
            if (PreviousState is ShowPrizeLinesState || PreviousState is LuckyWheelState) {
				if (jackpotEarned) {
					StartCoroutine(StartJackpot());
				} else if (freeGameEarned) {
					StartCoroutine(StartFreeGame());
				}
				else if (specialOne) { //Condição para os ganhos Especiais
					Debug.Log("Devia por o caldeirao aqui");
					if (references.controller.isHallo && !references.controller.isTiger)
					{
						StartCoroutine(StartCalderon());
					}
					else if (references.controller.isHallo && references.controller.isTiger) {
						StartCoroutine(StartTigre());
						// The tiger turn is used up here, so the next tiger roll needs another
						// fake jackpot first.
						PlayerPrefs.SetInt("vez_do_tigre", 0);
					}
				} else if (fakeJackpot) {
					StartCoroutine(StartFakeJackpot());
					Debug.Log("jackpot novo");
					// Setting the flag to 1 is what lets the tiger roll above succeed on a later
					// play.
					PlayerPrefs.SetInt("vez_do_tigre" , 1);
				} else if (references.freeGameController.Enabled) {
					// While a free game is running, winnings go to rewarding on a timer with no
					// player input.
					ChangeState(rewardingState, freeGameTimeToRewardingState);
				} else {
					// With the lucky wheel pending, only Take is offered. With no wheel and no
					// gain, no button is enabled here, and auto-take may still fire.
					if (luckyWheelEnabled) EnableTakeButton();
					else if (references.controller.Gain > 0) EnableDoubleAndTakeButtons();
					ExecuteAutoTake();
					TryToStartSpecialSound();
				}
            } else if (PreviousState is JackpotState || PreviousState is CaldeiraoHM || PreviousState is FakeJackpotHM || PreviousState is BonusTigreST) {
				if (freeGameEarned) {
					StartCoroutine(StartFreeGame());
				} else if (references.freeGameController.Enabled) {
					ChangeState(rewardingState, freeGameTimeToRewardingState);
				} else {
					EnableTakeButton();
					ExecuteAutoTake();
					TryToStartSpecialSound();
				}
            } else if (PreviousState is FreeGameState) {
                ContinueAfterFreeGame();
            }

			// Slots are refreshed on every entry. The prize-line numbers are skipped when coming
			// from FreeGameState.
			UpdateSlots();
            if (!(PreviousState is FreeGameState)) {
                UpdatePrizeLineNumbers();
            }
        }
		protected override void OnDisable() {
			base.OnDisable();
			// Stops the alternating Double/Win message that EnableDoubleAndTakeButtons may have
			// started.
			references.message.StopToggle();
		}

        /// <summary>
        /// A Man prize takes precedence and plays the prize-line sound. Great-figure prizes play a
        /// start clip, skipped if either great-prize clip is already playing. Its completion
        /// callback starts the loop only if this state, or rewarding state with the win popup
        /// closed, is still active.
        /// </summary>
        void TryToStartSpecialSound() {
            if (references.controller.EarnedPrizes.Exists(a => a.PrizeInfo.Figure == Figure.Man)) {
                references.soundPlayer.PlayOneShot("prizeLine");
            } else if (references.controller.EarnedPrizes.Exists(a => greatFigures.Contains(a.PrizeInfo.Figure))) {
				if (references.soundPlayer.IsPlaying("greatPrize-start") || references.soundPlayer.IsPlaying("greatPrize-loop")) return;
				references.soundPlayer.PlayOneShot("greatPrize-start", new System.Action(() => {
					if (enabled || (rewardingState.enabled && !references.youWin.Opened)) {
						references.soundPlayer.PlayLoop("greatPrize-loop");
					}
				}));
			}
		}

        /// <summary>
        /// Each Start* coroutine locks all buttons, sets the LEDs running and plays a cue before
        /// changing state. Leaving this state first cancels it through StopAllCoroutines.
        /// </summary>
        IEnumerator StartJackpot() {
            references.message.CurrentText = Message.Text.JuegoJack;
            DisableAllButtons();
            references.leds.SetRunning();
            references.soundPlayer.PlayOneShot("jackpot-start");
            yield return new WaitForSeconds(timeToStartJackpot);
            ChangeState(jackpotState);
        }

		IEnumerator StartCalderon()
		{
			references.message.CurrentText = Message.Text.GoodLucky;
			DisableAllButtons();
			references.leds.SetRunning();
			references.soundPlayer.PlayOneShot("init-cald");
			yield return new WaitForSeconds(1);

			ChangeState(calderonState);
		}
		IEnumerator StartTigre()
		{
			references.message.CurrentText = Message.Text.GoodLucky;
			DisableAllButtons();
			references.leds.SetRunning();
			references.soundPlayer.PlayOneShot("nice1");
			yield return new WaitForSeconds(1);

			ChangeState(BonusTigreState);
		}
		/// <summary>
		/// Unlike the Start* coroutines, this does not leave the current state. It silences the
		/// great-prize sound and enables the pumpkin state alongside this one.
		/// </summary>
		IEnumerator JogaAbobora()
		{
			
			DisableAllButtons();
			references.leds.SetRunning();
			references.soundPlayer.StopOneShot("greatPrize-start");
			references.soundPlayer.StopLoop("greatPrize-loop");
			yield return new WaitForSeconds(1);

			aboboraState.enabled = true;
		}

		/// <summary>
		/// Reached through Invoke from OnEnable. It enables ConfigureState directly instead of
		/// through ChangeState, so ConfigureState's PreviousState is not updated.
		/// </summary>
		void enableAgain() {
			EnableAllButtons();
			references.buttons.button7.SetSprite("Init");
            GetComponent<ConfigureState>().enabled = true;
            enabled = false;
        }

        IEnumerator StartFakeJackpot() {
            references.message.CurrentText = Message.Text.JuegoJack;
            DisableAllButtons();
            references.leds.SetRunning();
            references.soundPlayer.PlayOneShot("jackpot-start");
            yield return new WaitForSeconds(1);
            ChangeState(fakeJack);
        }

        IEnumerator StartFreeGame() {
            references.message.CurrentText = Message.Text.Free;
            DisableAllButtons();
            references.leds.SetRunning();
            references.soundPlayer.PlayOneShot("freegame-start");
            yield return new WaitForSeconds(timeToStartFreeGame);
            ChangeState(freeGameState);
        }

        /// <summary>
        /// A zero or negative total gain goes to the choosing state, and anything above goes to
        /// rewarding, after timeToContinueAfterFreeGame.
        /// </summary>
        void ContinueAfterFreeGame() {
            references.soundPlayer.PlayLoop("freegame-background");
            State stateToChange = references.controller.Gain <= 0 ? choosingState : rewardingState;
            ChangeState(stateToChange, timeToContinueAfterFreeGame);
        }

        void EnableTakeButton() {
            references.message.CurrentText = Message.Text.Take;
            DisableAllButtonsExcept(references.buttons.button7);
            references.buttons.button7.SetSprite("Take");
        }

        void EnableDoubleAndTakeButtons() {
            references.message.StartToggle(Message.Text.TakeDouble, Message.Text.Win);
            DisableAllButtonsExcept(references.buttons.button3, references.buttons.button7);
            references.buttons.button3.SetSprite("Double");
            references.buttons.button7.SetSprite("Take");
        }

        void ExecuteAutoTake() {
            // When the Invoke fires, AutoTake checks again that this state is enabled and autoplay
            // is on, since the player may have acted meanwhile. OnDisable's CancelInvoke drops it.
            if (references.autoPlay.Activated) Invoke("AutoTake", timeToAutoTake);
        }

        /// <summary>
        /// Walks the 3x5 grid of startRaffler.Current; a slot is shadowed when any earned prize
        /// covers that line and row.
        /// </summary>
        void UpdateSlots() {
            Figure[,] figures = references.startRaffler.Current;
            List<SlotUpdate> slotUpdates = new List<SlotUpdate>();
            for (int line = 0; line < 3; line++) {
                for (int row = 0; row < 5; row++) {
                    bool earned = references.controller.EarnedPrizes.Exists(a => a.ContainsSlotIndex(line, row));
                    SlotMilionario.State state = earned ? SlotMilionario.State.Shadowed : SlotMilionario.State.Normal;
                    slotUpdates.Add(new SlotUpdate() {
                        line = line,
                        row = row,
                        newState = state,
                        figure = figures[line, row]
                    });
                }
            }
            references.slotsController.UpdateSlots(slotUpdates);
        }

        void UpdatePrizeLineNumbers() {
            int currentPrizeLinesBet = references.controller.GetPrizeLinesBetFromIndex(references.controller.PrizeLinesBetIndex);
            List<PrizeLineNumberUpdate> updates = new List<PrizeLineNumberUpdate>();
            for (int number = 1; number <= 25; number++) {
                PrizeLineNumber.State state = PrizeLineNumber.State.Squared;
                if (number <= currentPrizeLinesBet) {
                    bool earned = references.controller.EarnedPrizes.Exists(a => a is LineEarnedPrize && (a as LineEarnedPrize).PrizeLine.Index == number);
                    state = earned ? PrizeLineNumber.State.Shadowed : PrizeLineNumber.State.Normal;
                }
                updates.Add(new PrizeLineNumberUpdate() {
                    number = number,
                    newState = state
                });
            }
            references.prizeLineNumbersController.UpdateState(updates);
        }

        protected override void Button3Click() {
            base.Button3Click();
            ChangeState(dobraState);
        }

        protected override void Button7Click() {
            base.Button7Click();
            ChangeState(rewardingState);
        }

        protected override void Button7LongPress() {
            base.Button7LongPress();
            // The long press opens autoplay with AutoTake as its callback, so Take can proceed
            // without another click.
            references.autoPlay.Open(AutoTake);
        }

        void AutoTake() {
            if (enabled && references.autoPlay.Activated) Button7Click();
        }
    }
}
