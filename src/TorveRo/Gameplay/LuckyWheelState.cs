using System.Collections;
using System.Collections.Generic;
using TorveRo.UI;
using UnityEngine;

namespace TorveRo.Gameplay
{
	/// <summary>
	/// The lucky wheel: Init (button 7, key B) or the countdown spins it, the LuckyWheelRaffler
	/// draws where it stops, and the wheel pays the stake times 2 to 14; Bonus opens the jackpot
	/// cards. Then ShowPrizesState offers the take.
	/// </summary>
	public class LuckyWheelState : State
	{
		[SerializeField] private GameObject root;
		[SerializeField] private UI.LuckyWheel.Circles circles;
		[SerializeField] private UI.LuckyWheel.Leds leds;
		[SerializeField] private Raffler.LuckyWheelRaffler luckyWheelRaffler;
		/// <summary>The 16 circles of the wheel, in order.</summary>
		[SerializeField] private List<LuckyWheel.Result> results;
		[SerializeField] private float spinTime = 3;
		[SerializeField] private float timeToShowPrizes = 2;

		private State showPrizesState;
		private State jackpotState;
		private bool spinning;

		protected override void Awake()
		{
			base.Awake();
			showPrizesState = GetComponent<ShowPrizesState>();
			jackpotState = GetComponent<JackpotState>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			spinning = false;
			circles.Initialize(results);
			leds.SetBlinkingIntercalated();
			DisableAllButtonsExcept(references.buttons.button7);
			references.buttons.button7.SetSprite("Init");
			references.message.StartCountDown(Message.Text.PressInit, 10, Spin);
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			references.message.StopCountDown();
			if (spinning) circles.StopBlinkResult();
			root.SetActive(false);
		}

		protected override void Button7Click()
		{
			base.Button7Click();
			if (!spinning) Spin();
		}

		private void Spin()
		{
			spinning = true;
			references.message.StopCountDown();
			references.message.CurrentText = Message.Text.GoodLucky;
			DisableAllButtons();
			leds.SetRunning();
			references.soundPlayer.PlayLoop("luckywheel-spin");
			circles.StartRotation();
			StartCoroutine(StopProcess());
		}

		private IEnumerator StopProcess()
		{
			yield return new WaitForSeconds(spinTime);
			var result = luckyWheelRaffler.GetResult();
			circles.StopRotation(result, () => OnRotationStopped(result));
		}

		private void OnRotationStopped(LuckyWheel.Result result)
		{
			references.soundPlayer.StopLoop("luckywheel-spin");
			leds.SetBlinking();

			if (result == LuckyWheel.Result.Bonus)
			{
				references.message.CurrentText = Message.Text.JuegoJack;
				references.soundPlayer.PlayOneShot("jackpot-start");
				ChangeState(jackpotState, timeToShowPrizes);
				return;
			}

			// X2..X14 are 0..12: the stake times 2 to 14, in raw units like the line prizes.
			references.controller.Gain += references.controller.Aumento * ((int)result + 2) * variaveis.CurrentGameCoin;
			references.gainValue.Value = references.controller.Gain / variaveis.CurrentGameCoin;
			references.message.CurrentText = Message.Text.Win;
			references.soundPlayer.PlayOneShot("luckywheel-win");
			ChangeState(showPrizesState, timeToShowPrizes);
		}
	}
}
