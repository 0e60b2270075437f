/*
 * Runs one reel spin and then hands control to the next gameplay state. OnEnable refreshes the
 * free-game counters when a free game is running, then starts the ChoosingProcess coroutine. That
 * coroutine draws the 3-by-5 figure grid from startRaffler, puts every slot into the spinning
 * look, and stops the five rows one after another: every timeBetweenRows seconds, or at once after
 * the Stop button sets forceStop. While a free game has an on-screen FreeGame prize, FreeGame
 * figures are shown as substitutes and their positions are queued for RemoteControl, whose
 * callback runs ChangeState. Otherwise ChangeState runs directly and picks the next state from the
 * earned prizes, the lucky-wheel flag and the free-game counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TorveRo.UI;
using TorveRo.UI.FreeGame;

namespace TorveRo.Gameplay
{
	public class ChoosingState : State
	{
		public LottoSeq Lotto;
		/// <summary>
		/// Which jackpot LogEarnedPrizes credits next; cycles 0, 1, 2, 3 and back to 0, and starts
		/// from 0 whenever the component is created since it is not saved.
		/// </summary>
		private int vez;

		[SerializeField]
		private float timeBetweenRows = 0.3f;

		[SerializeField]
		private float finalTime = 0.5f;

		[SerializeField]
		private float freeGameFinalTimeWithoutEarnedPrize = 1.0f;

		[SerializeField]
		private Text freeGameMaxRepetitions;

		[SerializeField]
		private RemoteControl remoteControl;

		// Sons
		private const string SOUND_SPIN_START = "spin-start";
		private const string SOUND_SPIN_ROW_STOP = "spin-row-stop";
		// ----

		// Cache
		private State configureState;
		private State showPrizeLinesState;
		private State preLuckyWheelState;
		private State choosingState;
		// ----

		// Gameplay
		private Figure[,] figures;
		/// <summary>
		/// Index of the next row the coroutine stops, from 0 up to 5 once all have stopped.
		/// </summary>
		private int currentRow;
		/// <summary>
		/// Filled by SetRowSlotsToChosen with positions whose FreeGame figure was hidden, and
		/// cleared by the RemoteControl callback before ChangeState runs.
		/// </summary>
		private Queue<RemoteControl.SlotInfo> remoteControlTargets;
		private bool hasScreenFreeGame;
		/// <summary>
		/// Set by the Stop button and reset in OnEnable; while true each row skips its wait, so
		/// every row not yet stopped stops in the same frame.
		/// </summary>
		private bool forceStop;
		// ----

		private int FreeGameFiguresAmount 
		{
			// Counts FreeGame figures across 3 lines by 5 rows of the current draw, so it only
			// works once ChoosingProcess has assigned figures.
			get 
			{
				int ret = 0;

				for (int l = 0; l < 3; ++l)
				{
					for (int r = 0; r < 5; ++r)
					{
						if (figures[l, r] == Figure.FreeGame)
						{
							ret++;
						}
					}
				}

				return ret;
			}
		}


		protected override void Awake()
		{
			base.Awake();

			// Cache
			configureState = GetComponent<ConfigureState>();
			showPrizeLinesState = GetComponent<ShowPrizeLinesState>();
			preLuckyWheelState = GetComponent<PreLuckyWheelState>();
			// GetComponent<ChoosingState>() returns this very component, so choosing it as the
			// next state starts another spin.
			choosingState = GetComponent<ChoosingState>();
			// ----

			remoteControlTargets = new Queue<RemoteControl.SlotInfo>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			// The repetition is raised before the reels run, so ChangeState's comparison with
			// MaxRepetitions counts the spin now starting.
			if (references.freeGameController.Enabled)
			{
				// Limpa premios da jogada anterior
				references.controller.ClearEarnedPrizes();

				// Leds
				references.leds.SetRunning();

				// Som
				references.soundPlayer.StopAllExcept("freegame-background");

				// Atualiza quantidade de repeticoes
				references.freeGameController.IncreaseRepetition();
				references.freeGameCurrentRepetitions.text = references.freeGameController.CurrentRepetition.ToString();

				// Atualiza valores
				UpdateFreeGameGain();

				// Atualiza linha de premios
				UpdatePrizeLineNumbers();
			}

			// Runs on paid and free spins alike, while earned prizes are cleared here only during
			// a free game.
			references.controller.ClearGameGain();

			// Must be cleared before the coroutine starts, or a Stop press from the previous spin
			// would skip every row wait.
			forceStop = false;
			StartCoroutine(ChoosingProcess());
		}

		protected override void OnDisable()
		{
			base.OnDisable();

			references.soundPlayer.StopOneShot(SOUND_SPIN_START);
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

		private IEnumerator ChoosingProcess()
		{
			// Muda a mensagem
			references.message.CurrentText = Message.Text.GoodLucky;

			// Som
			references.soundPlayer.PlayOneShot(SOUND_SPIN_START);

			// Habilita o stop e desabilita o resto
			if (references.freeGameController.Enabled)
			{
				// Free-game spins run with no button; paid spins keep button 7 as Stop, which sets
				// forceStop through Button7Click.
				DisableAllButtons();
			}
			else
			{
				references.buttons.button7.SetSprite("Stop");
				DisableAllButtonsExcept(references.buttons.button7);
			}

			references.startRaffler.StartNew();
			// The display substitutions made later never write into figures, so it keeps the real
			// draw, FreeGame figures included.
			figures = references.startRaffler.Current;

			// The paid spin's reels go into its play log, between preBELVAFEN and setLastParmsBELVAFEN.
			if (!references.freeGameController.Enabled)
			{
				// Each figure goes into the log as its enum's int value, in the same line-by-row
				// layout.
				int[,] board = new int[3, 5];
				for (int l = 0; l < 3; ++l)
					for (int r = 0; r < 5; ++r)
						board[l, r] = (int)figures[l, r];
				LogJogada.instance.slotBELVAFEN(board);
			}

            // Verifica se foi ganho um free game na tela
            bool hasScreenFreeGame;
			// Only a running free game can grant extra repetitions from an on-screen FreeGame
			// prize; paid spins leave the flag false and advance Lotto's sequence when one is
			// assigned.
			if (references.freeGameController.Enabled)
			{
				hasScreenFreeGame = references.controller.EarnedPrizes.Exists(a => a.PrizeInfo.Figure == Figure.FreeGame
					&& a.PrizeInfo.CheckType == PrizeCheckType.OnScreen);
			}
			else
			{
				hasScreenFreeGame = false;

				if (Lotto)
					Lotto.IncSeq();
			}

			// Copied to the field because SetRowSlotsToChosen reads it later, once per row.
			this.hasScreenFreeGame = hasScreenFreeGame;

            // Atualiza o total no banco de dados
            if (hasScreenFreeGame)
			{
				// Extends the free game through IncreaseMaxRepetitions and shows the new maximum.
				references.freeGameController.IncreaseMaxRepetitions();
				freeGameMaxRepetitions.text = references.freeGameController.MaxRepetitions.ToString();
			}

            float timePassed;

			// Imediatamente muda todos os figures para o estado 'Choosing'
			SetAllSlotsToChoosing();

            // A partir daqui vai mudando o estado para 'Chosen' contando uma certa quantidade de tempo para cada fileira
            timePassed = 0.0f;
			currentRow = 0;
            // With the default 0.3 s gap, the five rows stop about 1.5 s after the spin starts;
            // time past the gap is dropped when timePassed resets, not carried to the next row.
            while (currentRow < 5)
            {
                while (timePassed < timeBetweenRows && !forceStop)
                {
                    timePassed += Time.deltaTime;
                    yield return null;
                }

                SetRowSlotsToChosen(currentRow);

				// Skips the row-stop sound while it is still playing, so fast or forced stops do
				// not layer copies.
				if (!references.soundPlayer.IsPlaying(SOUND_SPIN_ROW_STOP))
				{
					references.soundPlayer.PlayOneShot(SOUND_SPIN_ROW_STOP);
				}

				timePassed = 0.0f;
                ++currentRow;
            }

			// Log dos premiados
			LogEarnedPrizes();

			// Any queued FreeGame position routes through the remote-control display, which calls
			// ChangeState once it finishes.
			if (remoteControlTargets.Count == 0)
			{
				ChangeState();
			}
			else
			{
				ShowRemoteControl();
			}
		}

		/// <summary>
		/// With no earned prize: the lucky wheel leads to PreLuckyWheelState, a free game at or
		/// past its maximum finalizes and moves to rewardingState, an unfinished free game spins
		/// again after freeGameFinalTimeWithoutEarnedPrize, and otherwise ConfigureState follows
		/// after finalTime. Any prize leads to ShowPrizeLinesState, with no delay when all prizes
		/// are ScreenEarnedPrize.
		/// </summary>
		private void ChangeState()
		{
			State next = null;
			float time = finalTime;

			// Se nao tiver nenhum premiado vai para o 'Configure'
			if (references.controller.EarnedPrizes.Count == 0)
			{ 
				if (references.startRaffler.RunLuckyWheel == true) // PreLuckyWheel
				{
					next = preLuckyWheelState;
				}
				else if (references.freeGameController.Enabled)
				{
					if (references.freeGameController.CurrentRepetition > references.freeGameController.MaxRepetitions) // Free Game
						UnityEngine.Debug.LogError("corrigi bug freeplay");

					if (references.freeGameController.CurrentRepetition >= references.freeGameController.MaxRepetitions) // Free Game
					{
						FinalizeFreeGame(() => ChangeState(rewardingState)); // Vai para o premio do Free Game
					}
					else
					{
						next = choosingState;
						time = freeGameFinalTimeWithoutEarnedPrize;
					}
				}
				else
				{
					next = configureState;
				}
			}
			// Do contrario vai para o 'ShowPrizeLines'
			else
			{
				next = showPrizeLinesState;

				if (references.controller.EarnedPrizes.TrueForAll(a => a is ScreenEarnedPrize))
				{ 
					// Se todos os premios forem acertos na tela diminui o tempo
					time = 0.0f;
				}
			}

			// next stays null in the finalize branch, so that switch is left to FinalizeFreeGame's
			// callback.
			if (next)
				ChangeState(next, time);
		}

		private void ShowRemoteControl()
		{
			remoteControl.Show(remoteControlTargets, () => 
			{
				remoteControlTargets.Clear();
				ChangeState();
			});
		}

		/// <summary>
		/// All 15 slots change in one UpdateSlots call, before any row stops.
		/// </summary>
		private void SetAllSlotsToChoosing()
		{
			// Mostrando os 15 Slots com a Boneca
			var updates = new List<TorveRo.UI.SlotUpdate>();

			for (int l = 0; l < 3; ++l)
			{
				for (int r = 0; r < 5; ++r)
				{
					updates.Add(new UI.SlotUpdate()
					{
						line = l,
						row = r,
						newState = TorveRo.UI.SlotMilionario.State.Choosing
					});
				}
			}

			references.slotsController.UpdateSlots(updates);
		}

		private void SetRowSlotsToChosen(int row)
		{
			var updates = new List<TorveRo.UI.SlotUpdate>();

			for (int l = 0; l < 3; ++l)
			{
				var figure = figures[l, row];

				// The FreeGame figure is replaced only on screen; figures still holds it, and its
				// position is queued for the remote control.
				if (hasScreenFreeGame && figure == Figure.FreeGame)
				{
					figure = GetFreeGameFigureSubstitute(l, row);

					remoteControlTargets.Enqueue(new RemoteControl.SlotInfo() { line = l, row = row });
				}

				updates.Add(new TorveRo.UI.SlotUpdate()
				{
					line = l,
					row = row,
					newState = TorveRo.UI.SlotMilionario.State.Chosen,
					figure = figure
				});
			}

			references.slotsController.UpdateSlots(updates);
		}

		private Figure GetFreeGameFigureSubstitute(int line, int row)
		{
			var allFigures = new List<Figure>();
			var substituteCandidates = new List<Figure>();

			var figures = Enum.GetValues(typeof(Figure));

			foreach (var figure in figures)
			{
				allFigures.Add((Figure)figure);
			}

			substituteCandidates.AddRange(allFigures);
			substituteCandidates.Remove(Figure.FreeGame);

			var onScreenPrize = references.controller.Prizes.FindAll(a => a.CheckType == PrizeCheckType.OnScreen);

			foreach (var prize in onScreenPrize)
			{
				substituteCandidates.Remove(prize.Figure);
			}

			// Top
			if (row > 0)
			{
				substituteCandidates.Remove(this.figures[line, row - 1]);

				if (line > 0)
				{
					substituteCandidates.Remove(this.figures[line - 1, row - 1]);
				}

				if (line < 2)
				{
					substituteCandidates.Remove(this.figures[line + 1, row - 1]);
				}
			}

			// Bottom
			if (row < 4)
			{
				substituteCandidates.Remove(this.figures[line, row + 1]);

				if (line > 0)
				{
					substituteCandidates.Remove(this.figures[line - 1, row + 1]);
				}

				if (line < 2)
				{
					substituteCandidates.Remove(this.figures[line + 1, row + 1]);
				}
			}

			// If every figure was removed, the pick falls back to all values, FreeGame included;
			// the int form of Random.Range excludes its upper bound, so the index stays within the
			// list.
			if (substituteCandidates.Count == 0)
			{
				// Pega um qualquer
				return allFigures[UnityEngine.Random.Range(0, allFigures.Count)];
			}
			else
			{
				// Pega alguma que possa substituir
				return substituteCandidates[UnityEngine.Random.Range(0, substituteCandidates.Count)];
			}
		}

		private void LogEarnedPrizes()
		{
			// DEBUG
			foreach (var earnedPrize in references.controller.EarnedPrizes)
			{
				var slotStr = string.Empty;

				for (int i = 0; i < earnedPrize.SlotIndexes.Count; ++i)
				{
					slotStr += earnedPrize.SlotIndexes[i].Line + "-" + earnedPrize.SlotIndexes[i].Row;

					if (i < earnedPrize.SlotIndexes.Count - 1)
					{
						slotStr += " / ";
					}
				}
			}

			/* ATUALIZA SE FOR DATA DO HALLO */
			if (references.controller.isHallo && references.controller.Gain == 0 && references.startRaffler.RunLuckyWheel == false)
			{
				// Runs only on a hallo controller after a spin with zero gain that did not trigger
				// the lucky wheel.
				float planck = PlayerPrefs.GetFloat("pctHM", 0);
				// Each such spin adds Aumento/100 to the saved "pctHM" fraction; with Aumento 40
				// it grows 0.4, 0.8, 1.2, and at 1.2 jackpot vez gets 1 while the leftover 0.2 is
				// lost to the reset to zero.
				planck += (references.controller.Aumento / 100f) * 1.0f;

				if ((int)planck >= 1)
				{
					references.controller.UpdateJackPrize(vez, (int)planck);
					planck = 0.0f;

					if (vez < 3)
						vez++;
					else
						vez = 0;
				}

				// Saved on every qualifying spin, so the fraction carries over between sessions.
				PlayerPrefs.SetFloat("pctHM", planck);
				PlayerPrefs.Save();
			}
		}

		protected override void Button7Click()
		{
			base.Button7Click();
			// forceStop only removes the waits; the rows still stop in order, each on its own loop
			// pass.
			forceStop = true;
		}
	}
}
