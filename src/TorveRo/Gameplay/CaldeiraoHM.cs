using System.Collections.Generic;
using TorveRo.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.Gameplay
{
	/// <summary>
	/// Halloween cauldron bonus, started by ShowPrizesState on a House prize: the player moves over
	/// the items (key G, button 5) and picks one (key B, button 7, or the countdown), which pays the
	/// bet times one of the multipliers; the draw keeps to those the payout control (Rtp) allows.
	/// </summary>
	public class CaldeiraoHM : State
	{
		[SerializeField] private GameObject root;
		[SerializeField] private List<Text> items;
		[SerializeField] private RectTransform marker;
		[SerializeField] private int[] multipliers = { 10, 20, 30, 50, 100 };
		[SerializeField] private float timeToShowPrizes = 3;

		private State showPrizesState;
		private int current;
		private bool picked;

		protected override void Awake()
		{
			base.Awake();
			showPrizesState = GetComponent<ShowPrizesState>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			root.SetActive(true);
			picked = false;
			current = 0;
			items.ForEach(a => a.text = "?");
			marker.position = items[current].transform.position;
			DisableAllButtonsExcept(references.buttons.button5, references.buttons.button7);
			references.message.StartCountDown(Message.Text.SelectOne, 10, clickItem);
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			references.message.StopCountDown();
			root.SetActive(false);
		}

		protected override void Button5Click()
		{
			base.Button5Click();
			selectItem();
		}

		protected override void Button7Click()
		{
			base.Button7Click();
			clickItem();
		}

		public void selectItem()
		{
			if (!enabled || picked) return;
			current = (current + 1) % items.Count;
			marker.position = items[current].transform.position;
			references.soundPlayer.PlayOneShot("jackpot-select-card");
		}

		public void clickItem()
		{
			if (!enabled || picked) return;
			picked = true;
			references.message.StopCountDown();
			DisableAllButtons();

			int unit = references.controller.Bet * variaveis.CurrentGameCoin;
			var allowed = new List<int>();
			foreach (int m in multipliers)
				if (Rtp.PodePagar(unit * m)) allowed.Add(m);
			int multiplier = allowed.Count > 0 ? allowed[Random.Range(0, allowed.Count)] : multipliers[0];

			int prize = unit * multiplier;
			items[current].text = (prize / variaveis.CurrentGameCoin).ToString();
			references.controller.Gain += prize;
			references.gainValue.Value = references.controller.Gain / variaveis.CurrentGameCoin;
			references.message.CurrentText = Message.Text.Win;
			references.leds.SetBlinking();
			references.soundPlayer.PlayOneShot("jackpot-open-card");
			ChangeState(showPrizesState, timeToShowPrizes);
		}
	}
}
