/*
 * Waiting and betting stage between spins. On enable it restores the saved bet and prize-line
 * index and shows random reels the first time, or redraws the last draw on later entries. It then
 * enables the buttons and either waits for input or drives autoplay. Button handlers change the
 * bet and line index, open help or cash out, and Init charges Aumento (the bet times the
 * prize-lines bet), records stats and the start of the play log, and switches to ChoosingState.
 * Credits stay in step with the player database through a listener registered in Awake and removed
 * in OnDestroy.
 */
using UnityEngine;
using TorveRo.UI;
using System.Collections;
using System.Collections.Generic;

namespace TorveRo.Gameplay
{
	public class ConfigureState : State
	{
		[SerializeField]
		private int insertCreditsValue = 500;

		[SerializeField]
		private float timeToAutoPlay = 1.0f;

		[SerializeField]
		private IntegratorB integrator;

		[SerializeField]
		private GameObject storePopup;

		private State choosingState;
		/// <summary>
		/// True until the first OnEnable, which restores saved values and shows a random grid
		/// instead of the last draw.
		/// </summary>
		private bool firstRound = true;
		/// <summary>
		/// Credits right after the last Init charge; -1 keeps the first entry from matching any
		/// credit count of zero or more, so no loss is reported before a spin.
		/// </summary>
		private int lastCredits = -1;

		private const int MIN_BET = 10;
		/// <summary>
		/// Both the default bet when none is saved and the cap that Button5Click wraps at.
		/// </summary>
		private const int MAX_BET = 40;

		public string LogGameName = "TV-Milionario";

        protected override void Awake()
		{
			base.Awake();

			choosingState = GetComponent<ChoosingState>();

			Databases.Player.RegisterIntUpdateListener("EvbeVia-Credits", PlayerDatabase_OnCreditsUpdate);
		}

        private void OnDestroy()
        {
			// Removes the listener Awake added; skipped when Databases.Player tests false.
			if (Databases.Player)
            {
				Databases.Player.UnregisterIntUpdateListener("EvbeVia-Credits", PlayerDatabase_OnCreditsUpdate);
			}
        }

        protected override void OnEnable()
		{
			base.OnEnable();

			StartCoroutine(MessageProcess());

			// Leds
			references.leds.SetRunning();

			// Som
			references.soundPlayer.StopAll();

			// Seta textos dos botoes
			references.buttons.button2.SetSprite("Empty");
			references.buttons.button3.SetSprite("Help");
			references.buttons.button4.SetSprite("Lines");
			references.buttons.button7.SetSprite("Init");

			// Habilita os botoes
			EnableAllButtons();

			if (firstRound)
			{
				StartValues();
				SimulateLastRaffle();

				firstRound = false;
			}
			else
			{
				ResetAll();
			}

			// AutoPlay
			if (references.autoPlay.Activated)
			{
				// Autoplay: a set sPgt flag closes it; credits covering Aumento re-press Init
				// after timeToAutoPlay; at least 15 credits lower the stake through driveAuto;
				// otherwise autoplay closes and the store popup opens.
				if(LockCheck.instance.sPgt)
                {
					references.autoPlay.Close();
				}
				else if (Credits >= Aumento)
				{
					Invoke("AutoInit", timeToAutoPlay);
				}
				else
				if (Credits>=15)
				{
					driveAuto();
				}
				else
				{
					references.autoPlay.Close();
					OnNoCredits();
				}
			}
		}

		protected override void OnDisable()
		{
			base.OnDisable();

			if (references != null && references.message != null)
			{
				references.message.StopToggle();
			}
		}

		private IEnumerator MessageProcess()
		{
			// Caso nao tenho sido nenhum premiado alterna a mensagem logo
			if (Credits == lastCredits)
			{
				// Credits unchanged since Init mean the spin paid nothing, so the loss message
				// shows and the play log is closed with a prize of 0 before the message toggle
				// starts.
				references.message.CurrentText = Message.Text.Pierde;
                LogJogada.instance.setLastParmsBELVAFEN(0, references.controller.Credits, LogGameName, references.autoPlay.Activated);
				yield return new WaitForSeconds(1.0f);
			}

			// Toggle nas mensagens
			references.message.StartToggle(Message.Text.PressInit, Message.Text.LineOrBet);
		}

        // Inicializa a entrada do jogo de maneira padrao
        private void StartValues()
		{
            // Creditos
            Credits = GlobalDatabase.Instance.Credits;
            // Aposta inicial
            int initialApostValue = Databases.TorveRo.GetInt(TorveRo.Database.IntKey.LastBet);
            // 0 is read as nothing saved and falls back to MAX_BET; the same holds for the lines
            // index below, which defaults to 5.
            if (initialApostValue == 0)
            {
                initialApostValue = MAX_BET;
            }
            Bet = initialApostValue;
            // Linhas de aposta inicial
            int initialPrizeLinesBetValue = Databases.TorveRo.GetInt(TorveRo.Database.IntKey.LastPrizeLinestBet);
            if (initialPrizeLinesBetValue == 0)
            {
                initialPrizeLinesBetValue = 5;
            }
            // Called with prizeLine false, so the prize lines and neon numbers are not shown at
            // startup.
            SetPrizeLinesBetIndex(initialPrizeLinesBetValue);
        }

        /// <summary>
        /// Display only: each slot gets a random Figure value, FreeGame included, and startRaffler
        /// is left untouched; the int form of Random.Range excludes figuresLength.
        /// </summary>
        private void SimulateLastRaffle()
		{
			int figuresLength = System.Enum.GetValues(typeof(Figure)).Length;

			var updates = new List<TorveRo.UI.SlotUpdate>();

			for (int l = 0; l < 3; ++l)
			{
				for (int r = 0; r < 5; ++r)
				{
                    int f = Random.Range(0, figuresLength);
					updates.Add(new TorveRo.UI.SlotUpdate()
					{
						line = l,
						row = r,
						newState = SlotMilionario.State.Chosen,
						figure = (Figure)(f)
					});
				}
			}

			references.slotsController.UpdateSlots(updates);
		}

		/// <summary>
		/// The controller index is set before UpdateAumento, which reads PrizeLinesBet derived from
		/// it. Every call saves the index; only prizeLine true also shows the lines and updates the
		/// numbers.
		/// </summary>
		private void SetPrizeLinesBetIndex(int value, bool prizeLine = false)
        {
			Databases.TorveRo.SetInt(TorveRo.Database.IntKey.LastPrizeLinestBet, value);

			// A linha de aposta fica de 1 a 5, comprementar o int do jogo
			references.controller.PrizeLinesBetIndex = value;
			references.prizeLinesBetText.text = PrizeLinesBet.ToString();

			UpdateAumento();

			if (!prizeLine)
				return;

			// Mostra as linhas de premio esperada pela aposta
			references.prizeLinesController.Show(value);

			// Atualiza os neons da volta
			UpdatePrizeLineNumbers();
		}

		private void UpdateAumento()
		{
			Aumento = Bet * PrizeLinesBet;
		}

		/// <summary>
		/// The controller holds raw credits; the on-screen value is divided by CurrentGameCoin.
		/// </summary>
		private int Credits
		{
			get { return references.controller.Credits; }
			set
			{
				references.controller.Credits = value;
				references.creditsValue.Value = references.controller.Credits / variaveis.CurrentGameCoin;
			}
		}

		/// <summary>
		/// Each assignment saves LastBet and refreshes the text and Aumento, so the wrap in
		/// Button5Click saves twice.
		/// </summary>
		private int Bet
		{
			get { return references.controller.Bet; }
			set
			{
				Databases.TorveRo.SetInt(TorveRo.Database.IntKey.LastBet, value);
				references.controller.Bet = value;
				references.betText.text = value.ToString();
				UpdateAumento();
			}
		}

		private int PrizeLinesBetIndex {  get { return references.controller.PrizeLinesBetIndex; } }
		private int PrizeLinesBet { get { return references.controller.PrizeLinesBet; } }

        public int JackpotMax { get; set; }

        /// <summary>
        /// The setter stores Bet times PrizeLinesBet unscaled, while the getter multiplies by
        /// CurrentGameCoin, so comparisons with Credits and the Init charge use the scaled figure.
        /// With Bet 40, PrizeLinesBet 25 and a coin of 2, Credits must reach 2000.
        /// </summary>
        private int Aumento
        {
            get { return references.controller.Aumento * variaveis.CurrentGameCoin; }
            set
            {
                references.controller.Aumento = value;
                references.aumentoValue.Value = value;
				// Atualiza o valor dos JP
				UpdateJackpot();
            }
        }

		private void Start()
		{
		}

		/// <summary>
		/// Tiers by scaled Aumento: below 50, all three jackpots are 0 and hidden; 50 to 179 use
		/// half the maximum; 180 to 259 use three quarters; 260 or more use the whole. The maximum
		/// is JackpotMax, or 160000 when that is 0. Major is half of grand and minor half of major,
		/// so Aumento 200 with no JackpotMax gives 120000, 60000 and 30000.
		/// </summary>
		private void UpdateJackpot() {
            float maxJackpot = (this.JackpotMax != 0) ? this.JackpotMax : 160000f;

            if (Aumento < 50)
            {
                maxJackpot = 0.0f;
            }
            else if (Aumento >= 50 && Aumento < 180)
            {
                maxJackpot *= 0.5f;
            }
            else if (Aumento >= 180 && Aumento < 260)
            {
                maxJackpot *= 0.75f;
            }

            float majorValue = maxJackpot * 0.5f;
            float minorValue = majorValue * 0.5f;

            references.controller.Grand = (int)maxJackpot;
            references.controller.Major = (int)majorValue;
            references.controller.Minor = (int)minorValue;

            if (maxJackpot == 0.0f)
            {
                references.grand.enabled = false;
                references.major.enabled = false;
                references.minor.enabled = false;
            }
            else
            {
                references.grand.enabled = true;
                references.major.enabled = true;
                references.minor.enabled = true;

				// The texts divide by the coin, while the controller keeps the undivided values.
				references.grand.text = (maxJackpot / variaveis.CurrentGameCoin).ToString();
				references.major.text = (majorValue / variaveis.CurrentGameCoin).ToString();
				references.minor.text = (minorValue / variaveis.CurrentGameCoin).ToString();
			}
		}

		private void ResetAll()
		{
			ResetSlots();
			UpdatePrizeLineNumbers();
			references.controller.ClearEarnedPrizes();
		}

		/// <summary>
		/// Redraws the grid stored by startRaffler, so FreeGame figures that were substituted
		/// during the spin appear as FreeGame here.
		/// </summary>
		private void ResetSlots()
        {
			var lastSlots = references.startRaffler.Current;

			var updates = new List<TorveRo.UI.SlotUpdate>();

			for (int l = 0; l < 3; ++l)
			{
				for (int r = 0; r < 5; ++r)
				{
					updates.Add(new TorveRo.UI.SlotUpdate()
					{
						line = l,
						row = r,
						newState = SlotMilionario.State.Chosen,
						figure = lastSlots[l, r]
					});
				}
			}

			references.slotsController.UpdateSlots(updates);
		}

		private void UpdatePrizeLineNumbers()
        {
			int currentBet = references.controller.GetPrizeLinesBetFromIndex(references.controller.PrizeLinesBetIndex);
			List<TorveRo.UI.PrizeLineNumberUpdate> updates = new List<TorveRo.UI.PrizeLineNumberUpdate>();

			for (int i = 1; i <= 25; ++i)
            {
				updates.Add(new TorveRo.UI.PrizeLineNumberUpdate()
				{
					number = i,
					newState = (i > currentBet)
						? PrizeLineNumber.State.Fourth
						: PrizeLineNumber.State.First
				});
			}

			references.prizeLineNumbersController.UpdateState(updates);
		}

		/// <summary>
		/// Buttons 3 to 7 call this first, so a press while cash-out is open only closes it.
		/// </summary>
		private bool CloseCashOutScreen()
		{
			if (references.cashOutScreen.activeSelf)
			{
				references.cashOutScreen.SetActive(false);

				return true;
			}

			return false;
		}

		protected override void Button1Click()
		{
			base.Button1Click();
			integrator.CashOut();
		}

		/* AJUDA */
		protected override void Button3Click()
		{
			base.Button3Click();

			if (CloseCashOutScreen())
			{
				return;
			}

			// Abre restanto da janela de Regras
			references.helpScreen.SetActive(true);
		}

		/* MUDA LINHA DE APOSTA */
		protected override void Button4Click()
		{
			base.Button4Click();

			if (CloseCashOutScreen())
			{
				return;
			}

			// Linhas de aposta
			int value = (PrizeLinesBetIndex % 5) + 1;
			SetPrizeLinesBetIndex(value, true);

			references.soundPlayer.PlayOneShot("selectLines");
		}

		/* MUDA APOSTA */
		protected override void Button5Click()
		{
			base.Button5Click();

			if (CloseCashOutScreen())
			{
				return;
			}

			// Steps 5 at a time and wraps past MAX_BET: 40 becomes 45, then 5.
			Bet += 5;
			if(Bet > MAX_BET)
            {
				Bet = 5;
            }

			references.soundPlayer.PlayOneShot("bet");
		}

		/* MAX BET */
		protected override void Button6Click()
		{
			base.Button6Click();

			if (CloseCashOutScreen())
			{
				return;
			}

			// Aposta máxima
			Bet = MAX_BET;

			// Máximo de linhas premiadas
			SetPrizeLinesBetIndex(5, true);
		}

		/* INIT */
		protected override void Button7Click()
		{
			base.Button7Click();

			if (CloseCashOutScreen())
			{
				return;
			}

			// Verifica se o valor da aposta é maior que o de creditos
			if (Aumento > Credits)
			{
				// Not enough credits: under autoplay with at least 5 credits, driveAuto lowers the
				// stake; otherwise the store popup opens.
				if (Credits >= 5 && references.autoPlay.Activated)
				{
					driveAuto();
				}
				else
				{
					OnNoCredits();
				}
				return;
			}

			// JackPrizes must hold at least four entries; the log gets grand, major, minor and
			// those four, with credits taken before the charge.
			var allJackpot = references.controller.JackPrizes;
			var jackpot1 = allJackpot[0];
			var jackpot2 = allJackpot[1];
			var jackpot3 = allJackpot[2];
			var jackpot4 = allJackpot[3];

			double[] allJP = { references.controller.Grand, references.controller.Major, references.controller.Minor, jackpot1, jackpot2, jackpot3, jackpot4 };

			LogJogada.instance.preBELVAFEN(allJP, GlobalDatabase.Instance.DeviceID, Aumento, PrizeLinesBet, Credits);

			// Desconta os creditos
			Credits -= Aumento;

			// Atualiza os dados do jogo em geral (Stats)
			Databases.TorveRo.IncreaseInt(TorveRo.Database.IntKey.Apostado, Aumento);
			Databases.TorveRo.IncreaseInt(TorveRo.Database.IntKey.ApostadoVirtual, Aumento);
			Rtp.Apostou(Aumento);
			// Recorded after the charge so MessageProcess can tell on return whether anything was
			// won.
			lastCredits = Credits;

			// Some com as linhas de premio
			references.prizeLinesController.Hide();

			ChangeState(choosingState);
		}

		protected override void Button7LongPress()
		{
			// Autoplay opens only while the global credit count is above 0, with AutoInit as its
			// start callback.
			if (GlobalDatabase.Instance.Credits > 0)
			{
				base.Button7LongPress();
				references.autoPlay.Open(AutoInit);
			}
		}

		private void AutoInit()
		{
			// Verifica se esta ativo
			if (enabled && references.autoPlay.Activated)
			{
				// Invoke can fire after the state was left or autoplay stopped; this check drops
				// such late calls.
				Button7Click();
			}
		}

		private void PlayerDatabase_OnCreditsUpdate(int value)
		{
			// Goes through the property so the displayed credits update too.
			Credits = value;
		}

		private void OnNoCredits()
		{
			if (storePopup != null)
			{
				storePopup.SetActive(true);
			}
		}

		/// <summary>
		/// Closes autoplay, then cuts the bet by 5 while it is above 5, or else drops one prize
		/// line while the index is above 1, and re-arms through rearma. At bet 5 and index 1 it
		/// does nothing more, and autoplay stays closed.
		/// </summary>
		public void driveAuto()
		{
			references.autoPlay.Close();
			if (references.controller.Bet > 5)
			{
				references.controller.Bet -= 5;
                UpdateAumento();
                StartCoroutine(rearma());
			}
			else
				if (PrizeLinesBetIndex > 1)
			{
				SetPrizeLinesBetIndex(PrizeLinesBetIndex - 1, true);
				UpdateAumento();
                StartCoroutine(rearma());
			}
		}

		private IEnumerator rearma()
		{
			// After 0.1 s, invokes button 7's onLongPress event, the same event holding the button
			// fires.
			yield return new WaitForSeconds(0.1f);
			references.controller.References.buttons.button7.GetComponent<ButtonLongPress>().onLongPress.Invoke();	
		}
	}
}
