/*
 * Central game model. On Awake it builds the 25 fixed prize lines and the prize table, and gives
 * every raffler found in the scene this controller, the shared free-game controller and the
 * databases. It holds credits, bet, the line-bet index, jackpot counters and gains. Setting
 * PrizeLinesBetIndex rebuilds the active lines that CalculateEarnedPrizes walks.
 * CalculateEarnedPrizes checks a 3×5 figure grid in three passes: runs of one figure along each
 * active line, scattered special figures per line, and counts over the whole screen. CalculateGain
 * turns reward prizes into credits.
 */
using System.Collections.Generic;
using EvbeVia.TorveRo.Raffler;
using UnityEngine;

namespace EvbeVia.TorveRo.Gameplay
{
    public class GameController : MonoBehaviour
    {
        [SerializeField]
        private References references;

        /// <summary>
        /// Holds all 25 lines in Index order. activePrizeLines is its first PrizeLinesBet entries.
        /// </summary>
        private List<PrizeLine> prizeLines;
        /// <summary>
        /// Stays empty until PrizeLinesBetIndex is set, and while empty CalculateEarnedPrizes finds
        /// no line prizes.
        /// </summary>
        private List<PrizeLine> activePrizeLines;
        private List<Prize> prizes;
        private int credits;
        private int bet;
        private int prizeLinesBetIndex;
        private int aumento;
        private int grand;
        private int major;
        private int minor;
        private List<EarnedPrize> earnedPrizes;
        private int gain;
        private int gameGain;
        
        public References References => references;
        /// <summary>
        /// Prizes and PrizeLines return new lists, so callers cannot change the internal lists, but
        /// they share the same Prize and PrizeLine objects.
        /// </summary>
        public List<Prize> Prizes => new List<Prize>(prizes);
        public List<PrizeLine> PrizeLines => new List<PrizeLine>(prizeLines);

        public int Credits
        {
            get => credits;
            // Every assignment also writes the value to the player database, so resets such as
            // onPaga are persisted as well.
            set
            {
                credits = value;
			   Databases.Player.SetInt("EvbeVia-Credits", credits);
            }
        }

        public int Bet
        {
            get => bet;
            set => bet = value;
        }

        public int PrizeLinesBetIndex
        {
            get => prizeLinesBetIndex;
            // The setter rebuilds activePrizeLines immediately, so the index must be set before
            // earned prizes are calculated.
            set
            {
                prizeLinesBetIndex = value;
                UpdateActivePrizeLines();
            }
        }

        public int PrizeLinesBet => GetPrizeLinesBetFromIndex(prizeLinesBetIndex);

        public int Aumento
        {
            get => aumento;
            set => aumento = value;
        }

        public int Grand
        {
            get => grand;
            set => grand = value;
        }

        public int Major
        {
            get => major;
            set => major = value;
        }

        public int Minor
        {
            get => minor;
            set => minor = value;
        }

        /// <summary>
        /// Computed from references.startRaffler.Current on first read and then cached. It stays
        /// the same until ClearEarnedPrizes, even if the grid or the active lines change.
        /// </summary>
        public List<EarnedPrize> EarnedPrizes
        {
            get
            {
                if (earnedPrizes == null)
                {
                    earnedPrizes = CalculateEarnedPrizes(references.startRaffler.Current);
                }
                return earnedPrizes;
            }
        }

        public int Gain
        {
            get => gain;
            // Only increases feed GameGain. For example, setting gain from 50 to 80 adds 30, while
            // setting it back to 0 adds nothing. GameGain therefore adds up the positive steps
            // until ClearGameGain.
            set
            {
                int difference = value - gain;
                gain = value;
                if (difference > 0)
                {
                    GameGain += difference;
                }
            }
        }

        public int GameGain
        {
            get => gameGain;
            private set => gameGain = value;
        }

        /// <summary>
        /// Lines and prizes are built before the rafflers are wired up. The FreeGameController
        /// created here is the one instance shared by references and every raffler.
        /// </summary>
        private void Awake()
        {
            CreatePrizeLines();
            CreatePrizes();
            activePrizeLines = new List<PrizeLine>();
            references.freeGameController = new FreeGameController();
            
            EvbeVia.TorveRo.Raffler.AbstractRaffler[] rafflers = FindObjectsOfType<EvbeVia.TorveRo.Raffler.AbstractRaffler>();
            foreach (var raffler in rafflers)
            {
                raffler.Controller = this;
                raffler.FreeGameController = references.freeGameController;
                raffler.PlayerDatabase = Databases.Player;
                raffler.GameDatabase = Databases.TorveRo;
            }
        }

        /// <summary>
        /// Enabling ConfigureState begins the state flow. Removing onPaga before adding it keeps a
        /// single subscription.
        /// </summary>
        private void Start()
        {
            GetComponent<ConfigureState>().enabled = true;

            if (LockCheck.instance != null)
                LockCheck.instance.onPay -= onPaga;

            LockCheck.instance.onPay += onPaga;
        }

        /// <summary>
        /// Handler for the onPay event: sets credits to 0 through Credits, so the reset is
        /// persisted.
        /// </summary>
        private void onPaga()
        {
            Credits = 0;
			
			Debug.LogError ("sahahvghcfg");
        }

        /// <summary>
        /// Unsubscribes so the event no longer calls into this destroyed controller.
        /// </summary>
        private void OnDestroy()
        {
            if (LockCheck.instance != null)
                LockCheck.instance.onPay -= onPaga;
        }

        public void ClearEarnedPrizes() => earnedPrizes = null;

        public void ClearGameGain() => GameGain = 0;

        private void CreatePrizeLines()
        {
            prizeLines = new List<PrizeLine>
            {
                new PrizeLine { Index = 1, Lines = new int[] { 1, 1, 1, 1, 1 } },
                new PrizeLine { Index = 2, Lines = new int[5] },
                new PrizeLine { Index = 3, Lines = new int[] { 2, 2, 2, 2, 2 } },
                new PrizeLine { Index = 4, Lines = new int[] { 0, 1, 2, 1, 0 } },
                new PrizeLine { Index = 5, Lines = new int[] { 2, 1, 0, 1, 2 } },
                new PrizeLine { Index = 6, Lines = new int[] { 1, 0, 1, 2, 1 } },
                new PrizeLine { Index = 7, Lines = new int[] { 1, 2, 1, 0, 1 } },
                new PrizeLine { Index = 8, Lines = new int[] { 0, 0, 1, 2, 2 } },
                new PrizeLine { Index = 9, Lines = new int[] { 2, 2, 1, 0, 0 } },
                new PrizeLine { Index = 10, Lines = new int[] { 0, 0, 1, 2, 1 } },
                new PrizeLine { Index = 11, Lines = new int[] { 2, 2, 1, 0, 1 } },
                new PrizeLine { Index = 12, Lines = new int[] { 1, 1, 0, 1, 1 } },
                new PrizeLine { Index = 13, Lines = new int[] { 1, 1, 2, 1, 1 } },
                new PrizeLine { Index = 14, Lines = new int[] { 2, 2, 2, 1, 0 } },
                new PrizeLine { Index = 15, Lines = new int[] { 0, 0, 0, 1, 2 } },
                new PrizeLine
                {
                    Index = 16,
                    Lines = new int[5]
                    {
                        2,
                        1,
                        0,
                        0,
                        0
                    }
                },
                new PrizeLine { Index = 17, Lines = new int[] { 0, 1, 2, 2, 2 } },
                new PrizeLine { Index = 18, Lines = new int[] { 1, 2, 2, 2, 1 } },
                new PrizeLine { Index = 19, Lines = new int[] { 1, 0, 0, 0, 1 } },
                new PrizeLine { Index = 20, Lines = new int[] { 1, 2, 1, 0, 0 } },
                new PrizeLine { Index = 21, Lines = new int[] { 1, 0, 1, 2, 2 } },
                new PrizeLine { Index = 22, Lines = new int[] { 2, 1, 0, 1, 0 } },
                new PrizeLine { Index = 23, Lines = new int[] { 0, 1, 2, 1, 2 } },
                new PrizeLine { Index = 24, Lines = new int[] { 1, 0, 1, 0, 1 } },
                new PrizeLine { Index = 25, Lines = new int[] { 1, 2, 1, 2, 1 } }
            };
        }

        /// <summary>
        /// Figures 0–9 each get three reward prizes (30 in all), then four free-game prizes and one
        /// jackpot prize, 35 in total. Order matters because lookups with Find return the first
        /// enabled match.
        /// </summary>
        private void CreatePrizes()
        {
            prizes = new List<Prize>();

            for (int i = 0; i < 10; i++)
            {
                CreateNormalPrizes((Figure)i);
            }

            CreateFreeGamePrize();
            CreateJackpotPrize();
        }

        /// <summary>
        /// reward pays for a run of 3, reward2Figures for 4 and reward3Figures for 5. For example,
        /// Camera pays 5, 50 and 500. A figure outside the switch logs a warning but still gets
        /// three prizes with reward 0.
        /// </summary>
        private void CreateNormalPrizes(Figure figure)
        {
            int reward = 0;
            int reward2Figures = 0;
            int reward3Figures = 0;
            switch (figure)
            {
                case Figure.GameShow:
                    reward = 2;
                    reward2Figures = 20;
                    reward3Figures = 250;
                    break;
                case Figure.Camera:
                    reward = 5;
                    reward2Figures = 50;
                    reward3Figures = 500;
                    break;
                case Figure.Money:
                    reward = 10;
                    reward2Figures = 75;
                    reward3Figures = 750;
                    break;
                case Figure.Ring:
                    reward = 15;
                    reward2Figures = 150;
                    reward3Figures = 1000;
                    break;
                case Figure.Car:
                    reward = 20;
                    reward2Figures = 200;
                    reward3Figures = 1500;
                    break;
                case Figure.House:
                    reward = 30;
                    reward2Figures = 250;
                    reward3Figures = 2000;
                    break;
                case Figure.Ship:
                    reward = 40;
                    reward2Figures = 300;
                    reward3Figures = 2500;
                    break;
                case Figure.Airplane:
                    reward = 50;
                    reward2Figures = 400;
                    reward3Figures = 3000;
                    break;
                case Figure.Girl:
                    reward = 100;
                    reward2Figures = 1000;
                    reward3Figures = 4500;
                    break;
                case Figure.Man:
                    reward = 250;
                    reward2Figures = 2000;
                    reward3Figures = 6000;
                    break;
                default:
                    Debug.LogWarning(figure + " is not a reward prize");
                    break;
            }

            this.prizes.Add(new RewardPrize
            {
                Enabled = true,
                Figure = figure,
                FigureTarget = 3,
                Reward = reward,
                CheckType = PrizeCheckType.TogetherInLine
            });
            this.prizes.Add(new RewardPrize
            {
                Enabled = true,
                Figure = figure,
                FigureTarget = 4,
                Reward = reward2Figures,
                CheckType = PrizeCheckType.TogetherInLine
            });
            this.prizes.Add(new RewardPrize
            {
                Enabled = true,
                Figure = figure,
                FigureTarget = 5,
                Reward = reward3Figures,
                CheckType = PrizeCheckType.TogetherInLine
            });
        }

        /// <summary>
        /// Adds enabled separated-in-line prizes for 3, 4 and 5 free-game figures on one line, plus
        /// a disabled on-screen prize. Every check skips disabled prizes, so free game is found
        /// only along lines.
        /// </summary>
        private void CreateFreeGamePrize()
        {
            for (int i = 3; i <= 5; i++)
            {
                prizes.Add(new SpecialPrize
                {
                    Enabled = true,
                    Figure = Figure.FreeGame,
                    FigureTarget = i,
                    CheckType = PrizeCheckType.SeparatedInLine
                });
            }
            prizes.Add(new SpecialPrize
            {
                Enabled = false,
                Figure = Figure.FreeGame,
                FigureTarget = 3,
                CheckType = PrizeCheckType.OnScreen
            });
        }

        /// <summary>
        /// The jackpot counts anywhere on the grid and needs at least 3 figures.
        /// </summary>
        private void CreateJackpotPrize()
        {
            prizes.Add(new SpecialPrize
            {
                Enabled = true,
                Figure = Figure.Jackpot,
                FigureTarget = 3,
                CheckType = PrizeCheckType.OnScreen
            });
        }

        private void UpdateActivePrizeLines()
        {
            activePrizeLines.Clear();
            for (int i = 0; i < PrizeLinesBet; i++)
            {
                activePrizeLines.Add(this.prizeLines[i]);
            }
        }

        /// <summary>
        /// Maps index 1–5 to 3, 5, 10, 15 or 25 lines, and any other index to 0.
        /// GetIndexOfPrizeLinesBet is the reverse mapping.
        /// </summary>
        public int GetPrizeLinesBetFromIndex(int index)
        {
            switch (index)
            {
                case 1:
                    return 3;
                case 2:
                    return 5;
                case 3:
                    return 10;
                case 4:
                    return 15;
                case 5:
                    return 25;
                default:
                    return 0;
            }
        }

        public int GetIndexOfPrizeLinesBet(int prizeLinesBet)
        {
            switch (prizeLinesBet)
            {
                case 3:
                    return 1;
                case 5:
                    return 2;
                case 10:
                    return 3;
                case 15:
                    return 4;
                case 25:
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// slots is indexed [row 0–2, column 0–4]. The result holds line prizes from the first two
        /// passes, followed by screen prizes.
        /// </summary>
        public List<EarnedPrize> CalculateEarnedPrizes(Figure[,] slots)
        {
            List<EarnedPrize> list = new List<EarnedPrize>();
            List<Prize> onScreenPrizes = prizes.FindAll(p => p.CheckType == PrizeCheckType.OnScreen && p.Enabled);
            List<Prize> separatedPrizes = prizes.FindAll(p => p.CheckType == PrizeCheckType.SeparatedInLine && p.Enabled);

            // First pass: scans each active line from column 0 for a run of one figure, with at
            // most one prize per line. A separated figure stops the scan of that line, and a run
            // collected before it is not paid. A run may start after column 0: for A B B B C, the
            // run resets at B and pays for the three Bs when C breaks it.
            foreach (PrizeLine prizeLine in activePrizeLines)
            {
                Figure? lastFigure = null;

                List<SlotIndex> slotIndexes = new List<SlotIndex>();

                for (int j = 0; j < 5; j++)
                {
                    int line = prizeLine.Lines[j];
                    Figure figure = slots[line, j];

                    bool isSeparatedFigure = separatedPrizes.Exists(h => h.Figure == figure);

                    if (isSeparatedFigure)
                    {
                        break;
                    }

                    bool isOnScreenFigure = onScreenPrizes.Exists(k => k.Figure == figure);

                    // Only a figure that is not on-screen starts the first run. An on-screen
                    // figure, such as the jackpot, reaches the else branch and can start a run
                    // there, but the !isOnScreenFigure checks keep such runs from paying.
                    if (lastFigure == null && !isOnScreenFigure)
                    {
                        lastFigure = figure;
                        slotIndexes.Add(new SlotIndex { Line = line, Row = j });
                    }
                    else if (lastFigure == figure && lastFigure != null)
                    {
                        slotIndexes.Add(new SlotIndex { Line = line, Row = j });

                        // A run that reaches column 4 pays here. GetLineEarnedPrize returns null
                        // if no enabled prize has exactly this count.
                        if (j == 4 && slotIndexes.Count >= 3 && !isOnScreenFigure)
                        {
                            LineEarnedPrize earnedPrize = GetLineEarnedPrize(figure, slotIndexes, prizeLine);
                            if (earnedPrize != null)
                            {
                                list.Add(earnedPrize);
                            }
                        }
                    }
                    else
                    {
                        // A run of 3 or more ends when a different figure appears; it is paid and
                        // the line's scan stops. Shorter runs restart from the current figure.
                        if (slotIndexes.Count >= 3 && !onScreenPrizes.Exists(u => u.Figure == lastFigure.GetValueOrDefault() && lastFigure != null))
                        {
                            LineEarnedPrize earnedPrize = GetLineEarnedPrize(lastFigure.Value, slotIndexes, prizeLine);
                            if (earnedPrize != null)
                            {
                                list.Add(earnedPrize);
                            }
                            break;
                        }

                        lastFigure = figure;
                        slotIndexes.Clear();
                        slotIndexes.Add(new SlotIndex { Line = line, Row = j });
                    }
                }
            }

            // Second pass: for each active line and each enabled separated prize, counts that
            // figure anywhere on the line, not only side by side. A prize pays only when the count
            // equals its target. With targets 3, 4 and 5, four free-game figures match just the
            // target-4 prize.
            foreach (PrizeLine prizeLine in activePrizeLines)
            {
                foreach (Prize prize in separatedPrizes)
                {
                    List<SlotIndex> slotIndexes = new List<SlotIndex>();

                    for (int j = 0; j < 5; j++)
                    {
                        int line = prizeLine.Lines[j];
                        Figure figure = slots[line, j];

                        if (figure == prize.Figure)
                        {
                            slotIndexes.Add(new SlotIndex { Line = line, Row = j });
                        }
                    }

                    if (slotIndexes.Count == prize.FigureTarget)
                    {
                        LineEarnedPrize earnedPrize = GetLineEarnedPrize(prize.Figure, slotIndexes, prizeLine);
                        if (earnedPrize != null)
                        {
                            list.Add(earnedPrize);
                        }
                    }
                }
            }

            // Third pass: counts each enabled on-screen prize's figure over all 15 cells and adds
            // a prize when the count reaches its target. For example, jackpot figures at any 3
            // cells qualify.
            List<ScreenPrizeCounter> counters = new List<ScreenPrizeCounter>();

            foreach (Prize prize in onScreenPrizes)
            {
                counters.Add(new ScreenPrizeCounter { prize = prize });
            }

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    Figure figure = slots[i, j];
                    List<ScreenPrizeCounter> matches = counters.FindAll(u => u.prize.Figure == figure);
                    foreach (ScreenPrizeCounter item in matches)
                    {
                        item.slotIndexes.Add(new SlotIndex { Line = i, Row = j });
                    }
                }
            }

            foreach (ScreenPrizeCounter item in counters)
            {
                if (item.slotIndexes.Count >= item.prize.FigureTarget)
                {
                    // GetScreenEarnedPrize finds the first enabled prize of the figure regardless
                    // of target, which for Jackpot is the single on-screen prize.
                    list.Add(GetScreenEarnedPrize(item.prize.Figure, item.slotIndexes));
                }
            }

            return list;
        }

        /// <summary>
        /// Recalculates instead of using the EarnedPrizes cache. Only RewardPrize entries add to
        /// the gain. For example, 4 Cameras on a line (50) with bet 2 give 100, and a free-game
        /// multiplication of 3 makes that 300.
        /// </summary>
        public int CalculateGain(Figure[,] slots)
        {
            int gain = 0;

            List<EarnedPrize> earnedPrizes = CalculateEarnedPrizes(slots);

            foreach (EarnedPrize item in earnedPrizes)
            {
                RewardPrize rewardPrize = item.PrizeInfo as RewardPrize;
                if (rewardPrize != null)
                {
                    gain += rewardPrize.Reward * references.controller.Bet;
                }
            }

            if (references.freeGameController.Enabled)
            {
                gain *= references.freeGameController.Multiplication;
            }

            return gain;
        }

        /// <summary>
        /// The match needs an enabled prize whose FigureTarget equals the run length exactly. With
        /// a matching prize, the slot list is stored in the result as given.
        /// </summary>
        private LineEarnedPrize GetLineEarnedPrize(Figure figure, List<SlotIndex> slotIndexes, PrizeLine prizeLine)
        {
            Prize prize = prizes.Find(p => p.Figure == figure && p.FigureTarget == slotIndexes.Count && p.Enabled);
            if (prize == null)
            {
                return null;
            }
            return new LineEarnedPrize
            {
                PrizeInfo = prize,
                SlotIndexes = slotIndexes,
                PrizeLine = prizeLine
            };
        }

        private ScreenEarnedPrize GetScreenEarnedPrize(Figure figure, List<SlotIndex> slotIndexes)
        {
            Prize prize = prizes.Find(p => p.Figure == figure && p.Enabled);
            if (prize == null)
            {
                return null;
            }
            return new ScreenEarnedPrize
            {
                PrizeInfo = prize,
                SlotIndexes = slotIndexes
            };
        }
    }
}
