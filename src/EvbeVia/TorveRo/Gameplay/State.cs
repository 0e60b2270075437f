/*
 * Base class for game states that live as components beside the GameController and share its
 * References. ChangeState disables the current state, stores itself as the next state's
 * PreviousState and enables it, optionally after a delay run as a coroutine. OnEnable and
 * OnDisable attach and detach the seven shared buttons, so only enabled states get clicks through
 * the virtual handlers. Helpers set which buttons are interactable, and the free-game helpers
 * rescale gains and run a coin animation before calling back.
 */
using System;
using System.Collections;
using DG.Tweening;
using System.Linq;
using System.Collections.Generic;
using EvbeVia.TorveRo.UI;
using UnityEngine;

namespace EvbeVia.TorveRo.Gameplay {
	public abstract class State : MonoBehaviour {
		/// <summary>
		/// Set by the state handing over, before the next state is enabled, so the next state's
		/// OnEnable can branch on it.
		/// </summary>
		public State PreviousState { get; private set; }

		protected References references;

		private List<GameButton> allButtons;

		private Coroutine changeStateProcess;

		protected State rewardingState;

		private Action onFinishFreeGameCallback;

		/// <summary>
		/// Needs a GameController on the same GameObject; subclasses must call this before using
		/// references.
		/// </summary>
		protected virtual void Awake() {
			references = GetComponent<GameController>().References;
			allButtons = new List<GameButton>() {
				references.buttons.button1,
				references.buttons.button2,
				references.buttons.button3,
				references.buttons.button4,
				references.buttons.button5,
				references.buttons.button6,
				references.buttons.button7
			};
			rewardingState = GetComponent<RewardingState>();
		}

		/// <summary>
		/// A new delayed change replaces any pending one, so at most one waits at a time.
		/// </summary>
		protected virtual void ChangeState(State nextState, float time) {
			StopChangeStateProcess();
			changeStateProcess = StartCoroutine(WaitAndChangeState(nextState, time));
		}

		private IEnumerator WaitAndChangeState(State nextState, float time) {
			yield return new WaitForSeconds(time);
			// The handle is cleared first, so the OnDisable triggered by ChangeState does not try
			// to stop the coroutine that is running it.
			changeStateProcess = null;
			ChangeState(nextState);
		}

		protected virtual void ChangeState(State nextState) {
            // Disabling first runs this state's OnDisable and unhooks the buttons before the next
            // state's OnEnable hooks them again. PreviousState is set before enabling because
            // OnEnable runs as soon as enabled is set.
            enabled = false;
            nextState.PreviousState = this;
            nextState.enabled = true;
        }

        protected virtual void OnEnable() {
			ButtonReferences buttons = references.buttons;
			buttons.button1.OnClick += Button1Click;
			buttons.button2.OnClick += Button2Click;
			buttons.button3.OnClick += Button3Click;
			buttons.button4.OnClick += Button4Click;
			buttons.button5.OnClick += Button5Click;
			buttons.button6.OnClick += Button6Click;
			buttons.button7.OnClick += Button7Click;
			buttons.button7.GetComponent<ButtonLongPress>().onLongPress.AddListener(Button7LongPress);
		}
		
		protected virtual void OnDisable() {
			ButtonReferences buttons = references.buttons;
			buttons.button1.OnClick -= Button1Click;
			buttons.button2.OnClick -= Button2Click;
			buttons.button3.OnClick -= Button3Click;
			buttons.button4.OnClick -= Button4Click;
			buttons.button5.OnClick -= Button5Click;
			buttons.button6.OnClick -= Button6Click;
			buttons.button7.OnClick -= Button7Click;
			if (buttons.button7) {
				buttons.button7.GetComponent<ButtonLongPress>().onLongPress.RemoveListener(Button7LongPress);
			}
			// Stops delayed changes, coroutines and Invoke timers, so nothing started by this
			// state fires after it is left.
			StopChangeStateProcess();
			StopAllCoroutines();
			CancelInvoke();
		}

		private void StopChangeStateProcess() {
			if (changeStateProcess == null) { return; }
			StopCoroutine(changeStateProcess);
			changeStateProcess = null;
		}

		protected virtual void Button1Click() { }

		protected virtual void Button2Click() { }

		protected virtual void Button3Click() { }

		protected virtual void Button4Click() { }

		protected virtual void Button5Click() { }

		protected virtual void Button6Click() { }

		protected virtual void Button7Click() { }

		protected virtual void Button7LongPress() { }

		protected void DisableAllButtons() {
			DisableAllButtonsExcept();
		}

		/// <summary>
		/// Every button becomes interactable only if it is listed, so passing no buttons disables
		/// them all.
		/// </summary>
		protected void DisableAllButtonsExcept(params GameButton[] buttonsToEnable) {
			List<GameButton> buttonsList = buttonsToEnable.ToList();
			foreach (GameButton button in allButtons) {
				button.Interactable = buttonsList.Contains(button);
			}
		}

		protected void EnableAllButtons() {
			allButtons.ForEach(a => a.Interactable = true);
		}

		protected void EnableFreeGameElements() {
			references.freeGameCanvas.enabled = true;
			references.bottomElements.ShowButton7Above = true;
        }

		protected void DisableFreeGameElements() {
			references.freeGameCanvas.enabled = false;
			references.bottomElements.ShowButton7Above = false;
        }

		/// <summary>
		/// While a free game runs, the on-screen free-game prize is active and the in-line ones are
		/// not; otherwise this is reversed.
		/// </summary>
		protected void UpdateFreeGamePrizes() {
			List<Prize> separatedInLinePrizes = references.controller.Prizes.FindAll(a => a.Figure == Figure.FreeGame && a.CheckType == PrizeCheckType.SeparatedInLine);
			Prize onScreenPrize = references.controller.Prizes.Find(a => a.Figure == Figure.FreeGame && a.CheckType == PrizeCheckType.OnScreen);
			separatedInLinePrizes.ForEach(a => a.Enabled = !references.freeGameController.Enabled);
			onScreenPrize.Enabled = references.freeGameController.Enabled;
		}

		/// <summary>
		/// Replaces the normal game gain inside Gain with its multiplied value. For example, Gain
		/// 500, GameGain 100 and Multiplication 3 give freeGameGain 300, the free-game total grows
		/// by 300, and Gain becomes 500 − 100 + 300 = 700. Nothing changes on the first repetition.
		/// </summary>
		protected void UpdateFreeGameGain() {
			if (references.freeGameController.CurrentRepetition <= 1) { return; }
			int currentGain = references.controller.Gain;
			int normalGain = references.controller.GameGain;
			int multiplication = references.freeGameController.Multiplication;
			int freeGameGain = normalGain * multiplication;
			references.freeGameController.IncrementGain(freeGameGain);
			references.controller.Gain = currentGain - normalGain + freeGameGain;
			references.gainValue.Value = references.controller.Gain;
		}

		/// <summary>
		/// The callback is kept until the coin animation ends; the two handlers are hooked before
		/// the coins object is activated, so no event is missed.
		/// </summary>
		protected void FinalizeFreeGame(Action a) {
			onFinishFreeGameCallback = a;
			references.freeGameRaffler.Finalize(references.freeGameController.Gain);
			references.freeGameController.Stop();
			UpdateFreeGamePrizes();
			references.freeGameCoins.OnHideBackground += FreeGameCoins_OnHideBackground;
			references.freeGameCoins.OnAnimationEnd += FreeGameCoins_OnAnimationEnd;
			references.freeGameCoins.gameObject.SetActive(true);
			references.soundPlayer.StopLoop("freegame-background");
			references.soundPlayer.PlayOneShot("freegame-coins", null);
		}

		/// <summary>
		/// Unhooks itself so it runs once per finalized free game.
		/// </summary>
		private void FreeGameCoins_OnHideBackground() {
			references.freeGameCoins.OnHideBackground -= FreeGameCoins_OnHideBackground;
			references.slotsController.ShowFreeGameSprites = false;
			references.freeGameRoot.SetActive(false);
			references.bottomElements.ShowButton7Above = false;
		}

		/// <summary>
		/// The callback runs once and is then cleared.
		/// </summary>
		private void FreeGameCoins_OnAnimationEnd() {
			references.freeGameCoins.OnAnimationEnd -= FreeGameCoins_OnAnimationEnd;
			references.freeGameCoins.gameObject.SetActive(false);
			references.freeGameTitleAnimator.enabled = false;
	        onFinishFreeGameCallback.Invoke();
	        onFinishFreeGameCallback = null;
	    }
	}
}
