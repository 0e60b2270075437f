using System.Collections.Generic;
using TorveRo.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.Gameplay
{
	/// <summary>
	/// What the Halloween pick bonuses (CaldeiraoHM, FakeJackpotHM) share: the player moves over the
	/// items (key G, button 5) and picks one (key B, button 7, or the countdown); the picked item
	/// shows what Draw paid, which goes to the gain before the prizes are shown.
	/// </summary>
	public abstract class PickItemState : State
	{
		[SerializeField] private GameObject root;
		[SerializeField] private List<Text> items;
		[SerializeField] private RectTransform marker;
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

			int prize = Draw(out string text);
			items[current].text = text;
			references.controller.Gain += prize;
			references.gainValue.Value = references.controller.Gain / variaveis.CurrentGameCoin;
			references.message.CurrentText = Message.Text.Win;
			references.leds.SetBlinking();
			references.soundPlayer.PlayOneShot("jackpot-open-card");
			ChangeState(showPrizesState, timeToShowPrizes);
		}

		/// <summary>Draws and pays the pick: the prize in raw units and the text the item shows.</summary>
		protected abstract int Draw(out string text);
	}
}
