/*
 * Runs one spin of the 3-line by 5-row slot grid. When enabled during a free game it updates the
 * repetition counters first, and then ChoosingProcess draws the result, marks every slot as
 * spinning and stops one row at a time. Button 7 makes the remaining rows stop at once. While an
 * on-screen free-game prize is active, any FreeGame figure is shown as another figure and queued
 * for the remote control display. Once the rows are done, ChangeState picks the next state from
 * the earned prizes, the lucky-wheel flag and the free-game repetitions.
 */
using System.Collections;
using System.Collections.Generic;
using EvbeVia.TorveRo.UI;
using EvbeVia.TorveRo.UI.FreeGame;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.Gameplay
{
	public class ChoosingState : State
	{
        [SerializeField]
        private float timeBetweenRows = 0.3f;

		[SerializeField]
		private float finalTime = 0.5f;

		[SerializeField]
		private float freeGameFinalTimeWithoutEarnedPrize = 1f;

		[SerializeField]
		private Text freeGameMaxRepetitions;

		[SerializeField]
		private RemoteControl remoteControl;

		private State configureState;
		private State showPrizeLinesState;
		private State preLuckyWheelState;
		/// <summary>
		/// Refers to a ChoosingState on the same object and is used to start another spin during a
		/// free game.
		/// </summary>
		private State choosingState;

		private const string SOUND_SPIN_START = "spin-start";
		private const string SOUND_SPIN_ROW_STOP = "spin-row-stop";

		private Figure[,] figures;
		private int currentRow;

		/// <summary>
		/// Slots whose FreeGame figure was replaced; the queue fills while the rows stop and is
		/// emptied after the remote control finishes.
		/// </summary>
		private Queue<RemoteControl.SlotInfo> remoteControlTargets;
		private bool hasScreenFreeGame;

		/// <summary>
		/// Set by button 7; once it is true, the row loop stops waiting and reveals all remaining
		/// rows in the same frame.
		/// </summary>
		private bool forceStop;

		/// <summary>
		/// Counts the FreeGame figures over all 15 cells of the current result.
		/// </summary>
		private int FreeGameFiguresAmount
		{
			get
			{
				int amount = 0;
				for(int l = 0; l < 3; l++)
				{
					for(int r = 0; r < 5; r++)
					{
						if(figures[l, r] == Figure.FreeGame)
						{
							++amount;
						}
					}
				}

				return amount;
			}
		}

		protected override void Awake()
		{
			base.Awake();

			configureState = GetComponent<ConfigureState>();
			showPrizeLinesState = GetComponent<ShowPrizeLinesState>();
			preLuckyWheelState = GetComponent<PreLuckyWheelState>();
			choosingState = GetComponent<ChoosingState>();

			remoteControlTargets = new Queue<RemoteControl.SlotInfo>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
		
			// During a free game each spin counts as one repetition, and the prize line numbers
			// are refreshed for the current bet.
			if(references.freeGameController.Enabled)
			{
				references.controller.ClearEarnedPrizes();

				references.leds.SetRunning();

				references.soundPlayer.StopAllExcept("freegame-background");

				references.freeGameController.IncreaseRepetition();
				references.freeGameCurrentRepetitions.text = references.freeGameController.CurrentRepetition.ToString();

				UpdateFreeGameGain();
				UpdatePrizeLineNumbers();
			}

			references.controller.ClearGameGain();

			// Reset on every entry so that a stop from the previous spin does not carry over.
			forceStop = false;

			StartCoroutine(ChoosingProcess());
		}

		protected override void OnDisable()
		{
			base.OnDisable();

			// Stops the start sound if the state is left before the sound finishes.
			references.soundPlayer.StopOneShot(SOUND_SPIN_START);
		}

		private void UpdatePrizeLineNumbers()
		{
			// Lines above the bet become IndicatingLess, so with 10 lines bet the numbers 11 to 25
			// are marked and 1 to 10 stay Steady.
			int linesBet = references.controller.GetPrizeLinesBetFromIndex(references.controller.PrizeLinesBetIndex);

			List<PrizeLineNumberUpdate> updates = new List<PrizeLineNumberUpdate>();
			for(int i = 1; i <= 25; i++)
			{
				updates.Add(new PrizeLineNumberUpdate()
				{
					number = i,
					newState = i > linesBet ? PrizeLineNumber.State.IndicatingLess : PrizeLineNumber.State.Steady
				});
			}

			references.prizeLineNumbersController.UpdateState(updates);
		}

		private IEnumerator ChoosingProcess()
		{
			references.message.CurrentText = UI.Message.Text.GoodLucky;

			references.soundPlayer.PlayOneShot(SOUND_SPIN_START);

			// Free-game spins run with all buttons off, while normal spins keep only button 7,
			// shown as Stop.
			if(references.freeGameController.Enabled)
			{
				DisableAllButtons();
			}
			else
			{
				references.buttons.button7.SetSprite("Stop");
				DisableAllButtonsExcept(references.buttons.button7);
			}

			references.startRaffler.StartNew();
			figures = references.startRaffler.Current;

			// Only during a free game is this true, when an earned prize is an on-screen FreeGame
			// prize, and then one repetition is added.
			hasScreenFreeGame = references.freeGameController.Enabled ?
				references.controller.EarnedPrizes.Exists(a => a.PrizeInfo.Figure == Figure.FreeGame && a.PrizeInfo.CheckType == PrizeCheckType.OnScreen) :
				false;

			if(hasScreenFreeGame)
			{
				references.freeGameController.IncreaseMaxRepetitions();
				freeGameMaxRepetitions.text = references.freeGameController.MaxRepetitions.ToString();
			}

			SetAllSlotsToChoosing();

			float timePassed = 0;

			// Each row waits until timeBetweenRows of frame time has built up, so 0.3 s between
			// rows gives about 1.5 s for all five. The row-stop sound is not restarted while it is
			// still playing.
			for(currentRow = 0; currentRow < 5; currentRow++)
			{
				while(timePassed < timeBetweenRows && !forceStop)
				{
					timePassed += Time.deltaTime;
					yield return null;
				}

				SetRowSlotsToChosen(currentRow);

				if(!references.soundPlayer.IsPlaying(SOUND_SPIN_ROW_STOP))
				{
					references.soundPlayer.PlayOneShot(SOUND_SPIN_ROW_STOP);
				}

				timePassed = 0;
			}

			LogEarnedPrizes();

			// If any FreeGame figure was replaced, the remote control is shown first and the state
			// change happens in its callback.
			if(remoteControlTargets.Count == 0)
			{
				ChangeState();
			}
			else
			{
				ShowRemoteControl();
			}
		}

		private void ChangeState()
		{
			State nextState = null;
			float time = finalTime;

			// With no prize the order is lucky wheel first, then continuing or ending the free
			// game, and otherwise back to configuration.
			if (references.controller.EarnedPrizes.Count == 0)
			{
				if (references.startRaffler.RunLuckyWheel)
				{
					nextState = preLuckyWheelState;
				}
				else if (references.freeGameController.Enabled)
				{
					if (references.freeGameController.CurrentRepetition == references.freeGameController.MaxRepetitions)
					{
						// On the last repetition nextState stays null, and the change to
						// rewardingState happens only once FinalizeFreeGame completes.
						FinalizeFreeGame(() => ChangeState(rewardingState));
					}
					else
					{
						nextState = choosingState;
						time = freeGameFinalTimeWithoutEarnedPrize;
					}
				}
				else
				{
					nextState = configureState;
				}
			}
			else
			{
				nextState = showPrizeLinesState;

				// Line prizes keep the finalTime delay, but when every prize is a screen prize the
				// change is immediate.
				if (references.controller.EarnedPrizes.TrueForAll(a => a is ScreenEarnedPrize))
				{
					time = 0;
				}
			}

			if (nextState != null)
			{
				ChangeState(nextState, time);
			}
		}

		private void ShowRemoteControl()
		{
			remoteControl.Show(remoteControlTargets, () =>
			{
				// Cleared before ChangeState so that the next spin starts with an empty queue.
				remoteControlTargets.Clear();

				ChangeState();
			});
		}

		private void SetAllSlotsToChoosing()
		{
			List<SlotUpdate> updates = new List<SlotUpdate>();
			for(int l = 0; l < 3; l++)
			{
				for(int r = 0; r < 5; r++)
				{
					updates.Add(new SlotUpdate()
					{
						line = l,
						row = r,
						newState = Slot.State.Choosing
					});
				}
			}

			references.slotsController.UpdateSlots(updates);
		}

		private void SetRowSlotsToChosen(int row)
		{
			List<SlotUpdate> updates = new List<SlotUpdate>();
			for(int line = 0; line < 3; line++)
			{
				Figure figure = figures[line, row];

				if(hasScreenFreeGame && figure == Figure.FreeGame)
				{
					figure = GetFreeGameFigureSubstitute(line, row);
					remoteControlTargets.Enqueue(new RemoteControl.SlotInfo() { line = line, row = row });
				}

				updates.Add(new SlotUpdate()
				{
					line = line,
					row = row,
					newState = Slot.State.Chosen,
					figure = figure
				});
			}

			references.slotsController.UpdateSlots(updates);
		}

		/// <summary>
		/// Picks a figure to show in place of FreeGame, leaving out FreeGame itself, every
		/// on-screen prize figure and the figures in the neighbouring rows on the same and adjacent
		/// lines. If nothing remains, any figure may be returned, FreeGame included.
		/// </summary>
		private Figure GetFreeGameFigureSubstitute(int line, int row)
		{
			List<Figure> allFigures = new List<Figure>();
			List<Figure> possibleFigures = new List<Figure>();

			System.Array array = System.Enum.GetValues(typeof(Figure));
			foreach(var item in array)
			{
				allFigures.Add((Figure)item);
			}

			possibleFigures.AddRange(allFigures);

			possibleFigures.Remove(Figure.FreeGame);

			List<Prize> validScreenPrizes = references.controller.Prizes.FindAll(a => a.CheckType == PrizeCheckType.OnScreen);
			foreach(var validScreenPrize in validScreenPrizes)
			{
				possibleFigures.Remove(validScreenPrize.Figure);
			}

			if(row > 0)
			{
				possibleFigures.Remove(figures[line, row - 1]);

				if(line > 0)
				{
					possibleFigures.Remove(figures[line - 1, row - 1]);
				}

				if(line < 2)
				{
					possibleFigures.Remove(figures[line + 1, row - 1]);
				}
			}

			if(row < 4)
			{
				possibleFigures.Remove(figures[line, row + 1]);

				if(line > 0)
				{
					possibleFigures.Remove(figures[line - 1, row + 1]);
				}

				if(line < 2)
				{
					possibleFigures.Remove(figures[line + 1, row + 1]);
				}
			}

			if(possibleFigures.Count == 0)
			{
				return allFigures[UnityEngine.Random.Range(0, allFigures.Count)];
			}
			else
			{
				return possibleFigures[UnityEngine.Random.Range(0, possibleFigures.Count)];
			}
		}

		private void LogEarnedPrizes()
		{
			foreach(EarnedPrize prize in references.controller.EarnedPrizes)
			{
				string slots = string.Empty;

				// Builds each prize's slots as line-row pairs joined by a slash, such as 0-1 /
				// 1-2.
				for(int i = 0; i < prize.SlotIndexes.Count; i++)
				{
					slots += prize.SlotIndexes[i].Line + "-" + prize.SlotIndexes[i].Row;

					if(i < prize.SlotIndexes.Count - 1)
					{
						slots += " / ";
					}
				}

			}
		}

		protected override void Button7Click()
		{
			base.Button7Click();
			// Makes the row loop in ChoosingProcess skip its remaining waits.
			forceStop = true;
		}
	}
}
