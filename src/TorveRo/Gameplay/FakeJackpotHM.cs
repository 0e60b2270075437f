using System.Collections.Generic;
using TorveRo.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.Gameplay
{
	/// <summary>
	/// Halloween jackpot, started by ShowPrizesState once ten pumpkins are thrown: the player moves
	/// over the items (key G, button 5) and picks one (key B, button 7, or the countdown). The pick
	/// shows the jackpot that ShowPrizesState drew ("nextJack": 0 Mini, 1 Minor, 2 Major, 3 Grand),
	/// lowered while it is above the jackpot pool; it pays that jackpot, which goes back to its
	/// minimum.
	/// </summary>
	public class FakeJackpotHM : State
	{
		[SerializeField] private GameObject root;
		[SerializeField] private List<Text> items;
		[SerializeField] private RectTransform marker;
		[SerializeField] private string[] jackpotNames = { "MINI", "MINOR", "MAJOR", "GRAND" };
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

			GameController controller = references.controller;
			int jack = PlayerPrefs.GetInt("nextJack", 0);
			// ShowPrizesState only starts this when the pool covers the Mini jackpot.
			while (jack > 0 && controller.JackPrizes[jack] > references.jackpotRaffler.GetIncJackpot2())
				jack--;

			// The jackpot texts show (value / 100) * pctAcum / coin credits: that, in raw units.
			int prize = (controller.JackPrizes[jack] / 100) * controller.pctAcum[controller.Bet];
			references.jackpotRaffler.decJpt(controller.JackPrizes[jack]);
			controller.ResetJackPrize(jack);

			items[current].text = jackpotNames[jack] + " " + prize / variaveis.CurrentGameCoin;
			controller.Gain += prize;
			references.gainValue.Value = controller.Gain / variaveis.CurrentGameCoin;
			references.message.CurrentText = Message.Text.Win;
			references.leds.SetBlinking();
			references.soundPlayer.PlayOneShot("jackpot-open-card");
			ChangeState(showPrizesState, timeToShowPrizes);
		}
	}
}
