using TorveRo.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.Gameplay
{
	/// <summary>
	/// Tiger bonus of the Halloween game in tiger mode, started by ShowPrizesState after a fake
	/// jackpot armed it: Init (key B, button 7, or the countdown) starts it, and it pays the stake
	/// times one of the multipliers that the jackpot pool still covers, taken from that pool.
	/// </summary>
	public class BonusTigreST : State
	{
		[SerializeField] private GameObject root;
		[SerializeField] private Text prizeText;
		[SerializeField] private int[] multipliers = { 2, 5, 10, 25, 50 };
		[SerializeField] private float timeToShowPrizes = 3;

		private State showPrizesState;
		private bool started;

		protected override void Awake()
		{
			base.Awake();
			showPrizesState = GetComponent<ShowPrizesState>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			root.SetActive(true);
			started = false;
			prizeText.text = string.Empty;
			DisableAllButtonsExcept(references.buttons.button7);
			references.buttons.button7.SetSprite("Init");
			references.message.StartCountDown(Message.Text.PressInit, 10, StartBonus);
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			references.message.StopCountDown();
			root.SetActive(false);
		}

		protected override void Button7Click()
		{
			base.Button7Click();
			StartBonus();
		}

		public void StartBonus()
		{
			if (!enabled || started) return;
			started = true;
			references.message.StopCountDown();
			DisableAllButtons();

			// The pool is kept in credits (stake units), like the other rafflers' pools.
			int stake = references.controller.Aumento;
			float pool = references.jackpotRaffler.GetIncJackpot2();
			int multiplier = multipliers[0];
			var allowed = new System.Collections.Generic.List<int>();
			foreach (int m in multipliers)
				if (stake * m <= pool) allowed.Add(m);
			if (allowed.Count > 0) multiplier = allowed[Random.Range(0, allowed.Count)];

			references.jackpotRaffler.decJpt(stake * multiplier);
			int prize = stake * multiplier * variaveis.CurrentGameCoin;
			prizeText.text = (prize / variaveis.CurrentGameCoin).ToString();
			references.controller.Gain += prize;
			references.gainValue.Value = references.controller.Gain / variaveis.CurrentGameCoin;
			references.message.CurrentText = Message.Text.Win;
			references.leds.SetBlinking();
			references.soundPlayer.PlayOneShot("nice1");
			ChangeState(showPrizesState, timeToShowPrizes);
		}
	}
}
