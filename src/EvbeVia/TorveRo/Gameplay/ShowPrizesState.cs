/*
 * Decides what happens after a spin's prizes have been found, branching on which state came
 * before: it hands off to the jackpot or free-game state after a short intro, moves to the
 * rewarding or choosing state after a delay, or waits for the player with Take, or Double and
 * Take, enabled. On every entry it also repaints the 3×5 slot grid so prize slots blink. Except
 * after a free game, it also refreshes the 25 prize-line numbers. Auto-play can press Take on its
 * own, and a looping sound starts when a prize holds one of the listed figures.
 */
using DG.Tweening;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using EvbeVia.TorveRo.UI;
using UnityEngine;

namespace EvbeVia.TorveRo.Gameplay {
	public class ShowPrizesState : State {
		/// <summary>
		/// Seconds between offering Take and the automatic press while auto-play is activated.
		/// </summary>
		[SerializeField]
		private float timeToAutoTake = 2f;

		[SerializeField]
		private float timeToStartJackpot = 3f;

		[SerializeField]
		private float timeToStartFreeGame = 3f;

		[SerializeField]
		private float timeToContinueAfterFreeGame = 1f;

		/// <summary>
		/// Delay before going to the rewarding state when a free game is already running and no new
		/// jackpot or free game was won.
		/// </summary>
		[SerializeField]
		private float freeGameTimeToRewardingState = 2.5f;

		[SerializeField]
		private float screenFreeGamePrizeToChoosingState = 4.08f;

		[SerializeField]
		private int minRewardToPlaySpecialSound = 2500;

		[SerializeField]
		private int minRewardToShowWoman = 5000;

		[SerializeField]
		private int minRewardToShowMan = 10000;

		private State dobraState;

        private State jackpotState;

        private State freeGameState;

        private State choosingState;

        /// <summary>
        /// Figures that trigger the great-prize sound when any earned prize holds one of them.
        /// </summary>
        private List<Figure> greatFigures;

        /// <summary>
        /// The sibling states are found on this same GameObject; base.Awake runs first so that
        /// references and rewardingState exist.
        /// </summary>
        protected override void Awake() {
            base.Awake();
            dobraState = GetComponent<DobraState>();
            jackpotState = GetComponent<JackpotState>();
            freeGameState = GetComponent<FreeGameState>();
            choosingState = GetComponent<ChoosingState>();
            greatFigures = new List<Figure>() {
                Figure.House,
                Figure.Ship,
                Figure.Airplane,
                Figure.Girl,
                Figure.Man
            };
        }

        protected override void OnEnable() {
            base.OnEnable();
            // hasFreeGame is false while a free game is already running, so a free-game figure won
            // inside one does not start another.
            bool hasJackpot = references.controller.EarnedPrizes.Exists(a => a.PrizeInfo.Figure == Figure.Jackpot);
            bool hasFreeGame = references.controller.EarnedPrizes.Exists(a => a.PrizeInfo.Figure == Figure.FreeGame && !references.freeGameController.Enabled);
            bool lwIsRunning = references.startRaffler.RunLuckyWheel;
            // From line display or lucky wheel, a jackpot wins over a free game. The jackpot state
            // later re-enters here through the JackpotState branch, where a pending free game is
            // then started.
            if (PreviousState is ShowPrizeLinesState || PreviousState is LuckyWheelState) {
                if (hasJackpot) {
                    StartCoroutine(StartJackpot());
                } else if (hasFreeGame) {
                    StartCoroutine(StartFreeGame());
                } else {
                    if (references.freeGameController.Enabled) {
                        ChangeState(rewardingState, freeGameTimeToRewardingState);
                    } else {
                        // While the lucky wheel runs, only Take is offered, not Double.
                        if (lwIsRunning) { EnableTakeButton(); }
                        else { EnableDoubleAndTakeButtons(); }
                        ExecuteAutoTake();
                        TryToStartSpecialSound();
                    }
                }
            }
            else if(PreviousState is JackpotState) {
                if (hasFreeGame) {
                    StartCoroutine(StartFreeGame());
                } else {
                    if (references.freeGameController.Enabled) {
                        ChangeState(rewardingState, freeGameTimeToRewardingState);
                    } else {
                        EnableTakeButton();
                        ExecuteAutoTake();
                        TryToStartSpecialSound();
                    }
                }
            }
            else if(PreviousState is FreeGameState) {
                ContinueAfterFreeGame();
            }
            // Slots are refreshed on every entry, whatever branch ran above.
            UpdateSlots();
            if (!(PreviousState is FreeGameState)) {
                UpdatePrizeLineNumbers();
            }
        }

        protected override void OnDisable() {
            base.OnDisable();
            references.message.StopToggle();
        }

        /// <summary>
        /// Returns early if the start or loop clip is already playing, so the sound is not stacked.
        /// The loop starts only if, when the start clip ends, this state is still enabled or the
        /// rewarding state is active without the win panel open.
        /// </summary>
        private void TryToStartSpecialSound() {
            bool canPlaySpecialSound = references.controller.EarnedPrizes.Exists(a => greatFigures.Contains(a.PrizeInfo.Figure));
            if (canPlaySpecialSound) {
                if (references.soundPlayer.IsPlaying("greatPrize-start") || references.soundPlayer.IsPlaying("greatPrize-loop")) { return; }
                references.soundPlayer.PlayOneShot("greatPrize-start", () => {
                    if (enabled || (rewardingState.enabled && !references.youWin.Opened)) {
                        references.soundPlayer.PlayLoop("greatPrize-loop");
                    }
                });
            }
        }
        
        /// <summary>
        /// Buttons stay disabled during the wait. Leaving this state earlier stops the coroutine
        /// through the base OnDisable, so the jackpot state is never entered late.
        /// </summary>
        private IEnumerator StartJackpot() {
            references.message.CurrentText = Message.Text.JuegoJack;
            DisableAllButtons();
            references.leds.SetRunning();
            references.soundPlayer.PlayOneShot("jackpot-start", null);
            yield return new WaitForSeconds(timeToStartJackpot);
            ChangeState(jackpotState);
        }

        private IEnumerator StartFreeGame() {
            references.message.CurrentText = Message.Text.Free;
            DisableAllButtons();
            references.leds.SetRunning();
            references.soundPlayer.PlayOneShot("freegame-start", null);
            yield return new WaitForSeconds(timeToStartFreeGame);
            ChangeState(freeGameState);
        }

        /// <summary>
        /// With Gain 0 or below the game goes to the choosing state, otherwise to rewarding. For
        /// example, Gain 0 leads to choosing and Gain 40 to rewarding.
        /// </summary>
        private void ContinueAfterFreeGame() {
            references.soundPlayer.PlayLoop("freegame-background");
            State nextState = references.controller.Gain <= 0 ? choosingState : rewardingState;
            ChangeState(nextState, timeToContinueAfterFreeGame);
        }

        private void EnableTakeButton() {
            references.message.CurrentText = Message.Text.Take;
            DisableAllButtonsExcept(references.buttons.button7);
            references.buttons.button7.SetSprite("Take");
        }

        private void EnableDoubleAndTakeButtons() {
            references.message.StartToggle(new Message.Text[] {
                Message.Text.TakeDouble,
                Message.Text.Win
            });
            DisableAllButtonsExcept(references.buttons.button3, references.buttons.button7);
            references.buttons.button3.SetSprite("Double");
            references.buttons.button7.SetSprite("Take");
        }

        /// <summary>
        /// Invoke finds AutoTake by its string name, so renaming the method silently breaks
        /// auto-take. CancelInvoke in the base OnDisable drops a pending call.
        /// </summary>
        private void ExecuteAutoTake() {
            if (references.autoPlay.Activated) {
                Invoke("AutoTake", timeToAutoTake);
            }
        }

        /// <summary>
        /// Builds 15 updates, 3 lines by 5 rows, reading the raffler's grid at the same indices. A
        /// slot blinks if any earned prize contains it and is hidden otherwise.
        /// </summary>
        private void UpdateSlots() {
            Figure[,] currentFigures = references.startRaffler.Current;
            List<SlotUpdate> slotsUpdate = new List<SlotUpdate>();
            for (int line = 0; line < 3; line++) {
                for (int row = 0; row < 5; row++) {
                    bool containsSlot = references.controller.EarnedPrizes.Exists(a => a.ContainsSlotIndex(line, row));
                    var newState = containsSlot ? Slot.State.Blinking : Slot.State.Hide;
                    slotsUpdate.Add(new SlotUpdate() {
                        line = line,
                        row = row,
                        newState = newState,
                        figure = currentFigures[line, row]
                    });
                }
            }
            references.slotsController.UpdateSlots(slotsUpdate);
        }

        private void UpdatePrizeLineNumbers() {
            int betLines = references.controller.GetPrizeLinesBetFromIndex(references.controller.PrizeLinesBetIndex);
            List<PrizeLineNumberUpdate> updates = new List<PrizeLineNumberUpdate>();
            for (int i = 1; i <= 25; i++) {
                var update = PrizeLineNumber.State.Squared;
                if (i <= betLines) {
                    bool hasPrize = references.controller.EarnedPrizes.Exists(a => a is LineEarnedPrize &&
                        (a as LineEarnedPrize).PrizeLine.Index == i);
                    update = hasPrize ? PrizeLineNumber.State.Blinking : PrizeLineNumber.State.Bordered;
                }
                updates.Add(new PrizeLineNumberUpdate() {
                    number = i,
                    newState = update
                });
            }
            references.prizeLineNumbersController.UpdateState(updates);
        }

        /// <summary>
        /// Double can only be clicked after EnableDoubleAndTakeButtons has made button3
        /// interactable.
        /// </summary>
        protected override void Button3Click() {
            base.Button3Click();
            ChangeState(dobraState);
        }

        protected override void Button7Click() {
            base.Button7Click();
            ChangeState(rewardingState);
        }

        /// <summary>
        /// Auto-play is given AutoTake as its callback, so an activated auto-play presses Take
        /// itself.
        /// </summary>
        protected override void Button7LongPress() {
            base.Button7LongPress();
            references.autoPlay.Open(AutoTake);
        }

        /// <summary>
        /// The enabled check matters because the auto-play callback can fire after this state has
        /// been left, and CancelInvoke does not cover it.
        /// </summary>
        private void AutoTake() {
            if (enabled && references.autoPlay.Activated) {
                Button7Click();
            }
        }
    }
}
