/*
 * Base for the game-state components on one GameObject. ChangeState disables the current state,
 * records it as the next state's PreviousState, then enables the next one, optionally after a
 * delay. Enabling a state subscribes its virtual ButtonNClick handlers to the seven shared
 * buttons. Disabling unsubscribes them and stops delayed changes, coroutines and Invokes, so
 * timers from a state that has been left do not fire. Shared helpers set button interactivity and
 * handle the free-game gain and wrap-up, whose callback runs when the coin animation ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TorveRo.UI;
using UnityEngine;

namespace TorveRo.Gameplay {

    public abstract class State : MonoBehaviour {
        /// <summary>
        /// Taken from GameController in Awake; subclasses must call base.Awake before using it.
        /// </summary>
        protected References references;
        /// <summary>
        /// The seven buttons in a fixed order, used by the interactivity helpers.
        /// </summary>
        List<GameButtonMilionario> allButtons;
        /// <summary>
        /// Holds at most one delayed state change; a newer timed ChangeState replaces it.
        /// </summary>
        Coroutine changeStateProcess;
        /// <summary>
        /// RewardingState from the same GameObject, the common destination for subclasses.
        /// </summary>
        protected State rewardingState;
        public State PreviousState { get; private set; }

        /// <summary>
        /// Set by FinalizeFreeGame and invoked once when the coin animation ends.
        /// </summary>
        Action onFinishFreeGameCallback;

        protected virtual void Awake() {
            references = GetComponent<GameController>().References;
            allButtons = new List<GameButtonMilionario>() {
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
        /// Any earlier delayed change is stopped first, so two timed transitions cannot both fire.
        /// </summary>
        protected virtual void ChangeState(State nextState, float time) {
            StopChangeStateProcess();
            changeStateProcess = StartCoroutine(WaitAndChangeState(nextState, time));
        }

        IEnumerator WaitAndChangeState(State nextState, float time) {
            yield return new WaitForSeconds(time);
            // Cleared before changing state, so the OnDisable triggered below does not try to stop
            // the coroutine that is currently running.
            changeStateProcess = null;
            ChangeState(nextState);
        }

        protected virtual void ChangeState(State nextState) {
            // Disabling first runs this state's OnDisable before the next state's OnEnable, so the
            // buttons never call two states at once. PreviousState is set before enabling because
            // the next state's OnEnable reads it.
            enabled = false;
            nextState.PreviousState = this;
            nextState.enabled = true;
        }

        /// <summary>
        /// Each enable adds handlers and OnDisable removes the same ones, keeping subscriptions
        /// balanced across re-entries.
        /// </summary>
        protected virtual void OnEnable() {
            ButtonReferences buttonReferences = references.buttons;
            buttonReferences.button1.OnClick += Button1Click;
            buttonReferences.button2.OnClick += Button2Click;
            buttonReferences.button3.OnClick += Button3Click;
            buttonReferences.button4.OnClick += Button4Click;
            buttonReferences.button5.OnClick += Button5Click;
            buttonReferences.button6.OnClick += Button6Click;
            buttonReferences.button7.OnClick += Button7Click;
            buttonReferences.button7.GetComponent<ButtonLongPress>().onLongPress.AddListener(Button7LongPress);
        }

        protected virtual void OnDisable() {
            ButtonReferences buttonReferences = references.buttons;
            buttonReferences.button1.OnClick -= Button1Click;
            buttonReferences.button2.OnClick -= Button2Click;
            buttonReferences.button3.OnClick -= Button3Click;
            buttonReferences.button4.OnClick -= Button4Click;
            buttonReferences.button5.OnClick -= Button5Click;
            buttonReferences.button6.OnClick -= Button6Click;
            buttonReferences.button7.OnClick -= Button7Click;
            // Only the long-press removal checks that button7 still exists, since it calls
            // GetComponent on it.
            if (buttonReferences.button7) {
                buttonReferences.button7.GetComponent<ButtonLongPress>().onLongPress.RemoveListener(Button7LongPress);
            }
            StopChangeStateProcess();
            StopAllCoroutines();
            CancelInvoke();
        }

        void StopChangeStateProcess() {
            if (changeStateProcess == null) return;
            StopCoroutine(changeStateProcess);
            changeStateProcess = null;
        }

        protected virtual void Button1Click() {

        }

        protected virtual void Button2Click() {

        }

        protected virtual void Button3Click() {

        }

        protected virtual void Button4Click() {

        }

        protected virtual void Button5Click() {

        }

        protected virtual void Button6Click() {

        }

        protected virtual void Button7Click() {

        }

        protected virtual void Button7LongPress() {

        }

        protected void DisableAllButtons() {
            DisableAllButtonsExcept();
        }

        /// <summary>
        /// Sets each button's Interactable to whether it appears in the arguments; with no
        /// arguments, all buttons are disabled.
        /// </summary>
        protected void DisableAllButtonsExcept(params GameButtonMilionario[] buttonsToEnable) {
            List<GameButtonMilionario> buttonsToEnableList = buttonsToEnable.ToList();
            foreach (GameButtonMilionario buttonToEnable in allButtons) {
                buttonToEnable.Interactable = buttonsToEnableList.Contains(buttonToEnable);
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

        protected void UpdateFreeGamePrizes() {
            // Free-game line prizes are active only outside a free game, and the OnScreen FreeGame
            // prize only inside one. The table must contain that OnScreen prize, because Find
            // returns null when it is absent.
            List<Prize> linePrizeList = references.controller.Prizes.FindAll(a => a.Figure == Figure.FreeGame && a.CheckType == PrizeCheckType.SeparatedInLine);
            Prize screenPrize = references.controller.Prizes.Find(a => a.Figure == Figure.FreeGame && a.CheckType == PrizeCheckType.OnScreen);
            linePrizeList.ForEach(a => a.Enabled = !references.freeGameController.Enabled);
            screenPrize.Enabled = references.freeGameController.Enabled;
        }

        protected void UpdateFreeGameGain() {
            int currentRepetition = references.freeGameController.CurrentRepetition;
            if (currentRepetition <= 1) return;//Não executa na primeira repetição
            int controllerGain = references.controller.Gain;
            int gameGain = references.controller.GameGain;
            int multiplication = references.freeGameController.Multiplication;
            int freeGameGain = gameGain * multiplication;
            references.freeGameController.IncrementGain(freeGameGain);
            // The base win for this game inside the total is replaced by its multiplied value. For
            // example, Gain 500, GameGain 200 and Multiplication 3 give a free-game gain of 600
            // and a total of 500 - 200 + 600 = 900.
            references.controller.Gain = controllerGain - gameGain + freeGameGain;
            // The displayed value is the gain divided by the current coin value.
            references.gainValue.Value = references.controller.Gain / variaveis.CurrentGameCoin;
        }

        /// <summary>
        /// The raffler is finalized with the session gain before Stop. The handlers are attached
        /// before the coin animation object is activated, so neither event can be missed.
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
            references.soundPlayer.PlayOneShot("freegame-coins");
        }

        void FreeGameCoins_OnHideBackground() {
            // Each coin-animation handler unsubscribes itself, so it runs once per
            // FinalizeFreeGame.
            references.freeGameCoins.OnHideBackground -= FreeGameCoins_OnHideBackground;
            references.slotsController.ShowFreeGameSprites = false;
            references.freeGameRoot.SetActive(false);
            references.bottomElements.ShowButton7Above = false;
        }

        void FreeGameCoins_OnAnimationEnd() {
            references.freeGameCoins.OnAnimationEnd -= FreeGameCoins_OnAnimationEnd;
            references.freeGameCoins.gameObject.SetActive(false);
            references.freeGameTitleAnimator.enabled = false;
            // The callback is cleared after running so that a later animation end cannot call it
            // again.
            onFinishFreeGameCallback();
            onFinishFreeGameCallback = null;
        }
    }
}
