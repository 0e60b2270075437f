/*
 * A coroutine walks controller.EarnedPrizes, holding each one for timePerPrize seconds. For each
 * prize it redraws the whole board from that prize alone: the bet line (or none, for a screen
 * prize), all 15 reel cells and all 25 line-number lamps. Each pass therefore also clears the
 * previous prize's highlights. Rewards are added to the gain as each prize is shown, and
 * ShowPrizesState follows the last one.
 */
using System.Collections;
using System.Collections.Generic;
using TorveRo.UI;
using UnityEngine;

namespace TorveRo.Gameplay
{
	/// <summary>
	/// After a spin with prizes: shows each earned prize in turn (its line, its line number and its
	/// figures) and adds its reward to the gain, then goes on to ShowPrizesState.
	/// </summary>
	public class ShowPrizeLinesState : State
	{
		[SerializeField]
		private float timePerPrize = 1.0f;

		private State showPrizesState;

		protected override void Awake()
		{
			base.Awake();

			showPrizesState = GetComponent<ShowPrizesState>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			DisableAllButtons();
			references.leds.SetBlinking();
			references.message.CurrentText = Message.Text.Win;

			StartCoroutine(ShowProcess());
		}

		private IEnumerator ShowProcess()
		{
			var controller = references.controller;

			foreach (EarnedPrize earnedPrize in controller.EarnedPrizes)
			{
				LineEarnedPrize lineEarnedPrize = earnedPrize as LineEarnedPrize;

				// Screen prizes are not LineEarnedPrize, so the cast gives null and any line still
				// drawn is hidden.
				if (lineEarnedPrize != null)
					references.prizeLinesController.Show(lineEarnedPrize.PrizeLine.Index);
				else
					references.prizeLinesController.Hide();

				UpdateSlots(earnedPrize);
				UpdatePrizeLineNumbers(lineEarnedPrize);

				// Pago sem o multiplicador do free game, que UpdateFreeGameGain aplica depois
				RewardPrize rewardPrize = earnedPrize.PrizeInfo as RewardPrize;

				// Prizes whose PrizeInfo is not a RewardPrize add nothing to the gain.
				if (rewardPrize != null)
				{
					// Reward is per unit of bet, in raw units: reward 10, bet 5 and coin 10 add
					// 500, shown as 50 credits.
					controller.Gain += rewardPrize.Reward * controller.Bet * variaveis.CurrentGameCoin;
					references.gainValue.Value = controller.Gain / variaveis.CurrentGameCoin;
				}

				references.soundPlayer.PlayOneShot("prizeLine");

				yield return new WaitForSeconds(timePerPrize);
			}

			// With no earned prizes the loop is skipped and the state goes straight on.
			references.prizeLinesController.Hide();

			ChangeState(showPrizesState);
		}

		private void UpdateSlots(EarnedPrize earnedPrize)
		{
			Figure[,] figures = references.startRaffler.Current;
			var updates = new List<SlotUpdate>();

			// Every cell is rewritten, so cells outside the current prize go back to Normal.
			for (int line = 0; line < 3; line++)
			{
				for (int row = 0; row < 5; row++)
				{
					updates.Add(new SlotUpdate()
					{
						line = line,
						row = row,
						newState = earnedPrize.ContainsSlotIndex(line, row) ? SlotMilionario.State.Shadowed : SlotMilionario.State.Normal,
						figure = figures[line, row]
					});
				}
			}

			references.slotsController.UpdateSlots(updates);
		}

		private void UpdatePrizeLineNumbers(LineEarnedPrize lineEarnedPrize)
		{
			int currentPrizeLinesBet = references.controller.PrizeLinesBet;
			var updates = new List<PrizeLineNumberUpdate>();

			for (int number = 1; number <= 25; number++)
			{
				PrizeLineNumber.State state = PrizeLineNumber.State.Squared;

				// Lamps above the bet line count stay Squared. Among the bet lines only the shown
				// prize's lamp is Shadowed; a null (screen) prize shadows none.
				if (number <= currentPrizeLinesBet)
				{
					bool showing = lineEarnedPrize != null && lineEarnedPrize.PrizeLine.Index == number;
					state = showing ? PrizeLineNumber.State.Shadowed : PrizeLineNumber.State.Normal;
				}

				updates.Add(new PrizeLineNumberUpdate() { number = number, newState = state });
			}

			references.prizeLineNumbersController.UpdateState(updates);
		}
	}
}
