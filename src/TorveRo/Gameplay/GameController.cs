/*
 * Builds the slot machine's 25 pay lines and its prize table in Awake, then scores a 3-by-5 figure
 * grid against them in three passes: runs along each active line, figures counted anywhere on each
 * active line, and figures counted over the whole grid. The lines in play are the first N of the
 * 25, where N comes from the bet-lines index. Credits are persisted and reported to LockCheck on
 * every change, and LockCheck's pay event sets them to zero. When isHallo is set, it also keeps
 * four progressive jackpot values in PlayerPrefs, capped by maximums, and writes their scaled
 * values into txtPrizes whenever the bet or a jackpot changes. Awake must run before the bet-lines
 * index is set, because it creates the list that setter fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TorveRo.Raffler;

namespace TorveRo.Gameplay
{
    public class GameController : MonoBehaviour
    {
        /// <summary>
        /// Labels for the four jackpot tiers, indexed like JackPrizes; they are only written when
        /// isHallo is set and the bet is at most 40.
        /// </summary>
        public Text[] txtPrizes;
        /// <summary>
        /// Turns on the jackpot labels and adds two extra special prizes in CreatePrizes; Awake
        /// reads it, so it must be set before Awake runs.
        /// </summary>
        public bool isHallo=false;
        public bool isTiger = false;

        /// <summary>
        /// Current jackpot values, where indices 0 to 3 are stored under the Mini, Minor, Major and
        /// Grand PlayerPrefs keys; these literals only apply until Start loads the stored values.
        /// </summary>
        [NonSerialized]
        public int[] JackPrizes = {10000,20000,40000,100000};
        /// <summary>
        /// Upper limits, with the same indices as JackPrizes, that UpdateJackPrize clamps each
        /// jackpot to.
        /// </summary>
        [NonSerialized]
        public int[] MaxPrizes = { 20000, 40000, 100000, 200000 };
        [NonSerialized]
        public List<SlotIndex> Aboboras;

        /// <summary>
        /// Bet-to-percentage table used by the jackpot labels; Awake fills keys 5 to 40 in steps of
        /// 5, all with 100, and the label lookup requires the current bet to be one of these keys.
        /// </summary>
        public Dictionary<int, int> pctAcum = new Dictionary<int, int>();

        [SerializeField]
        private References references;

        public References References
        {
            get { return references; }
        }

        private List<PrizeLine> prizeLines;
        private List<PrizeLine> activePrizeLines;
        private List<Prize> prizes;

        /// <summary>
        /// Each read returns a new list, so callers cannot add or remove prizes, though the Prize
        /// objects themselves are shared.
        /// </summary>
        public List<Prize> Prizes
        {
            get { return new List<Prize>(prizes); }
        }

        public List<PrizeLine> PrizeLines
        {
            get { return new List<PrizeLine>(prizeLines); }
        }

        private int credits;

        /// <summary>
        /// Every assignment, including onPaga's reset to zero, is written to the player database
        /// and passed to LockCheck, so LockCheck.instance must exist whenever credits change.
        /// </summary>
        public int Credits
        {
            get { return credits; }
            set
            {
                credits = value;

                Databases.Player.SetInt("EvbeVia-Credits", credits);
                LockCheck.instance.updateCurrentCredit(credits);
            }
        }

        private int bet;

        public int Bet
        {
            get { return bet; }
            set
            {
                bet = value;
                // Refreshes the jackpot labels on each change. Example with CurrentGameCoin 1: a
                // JackPrizes[0] of 10050 gives 10050/100 = 100, times pctAcum 100 = 10000, so
                // integer division drops the last two digits before scaling.
                if (isHallo && Bet <= 40)
                {
                    for(int i=0; i<4; i++)
                        txtPrizes[i].text = ((JackPrizes[i] / 100) * pctAcum[Bet] / variaveis.CurrentGameCoin).ToString();
                }
            }
        }

        /// <summary>
        /// Selects how many pay lines are played; GetPrizeLinesBetFromIndex turns it into a line
        /// count.
        /// </summary>
        private int prizeLinesBetIndex;

        public int PrizeLinesBetIndex
        {
            get { return prizeLinesBetIndex; }
            set
            {
                prizeLinesBetIndex = value;
                // Rebuilds activePrizeLines at once, so the next CalculateEarnedPrizes uses the
                // line count for the new index.
                UpdateActivePrizeLines();
            }
        }

        /// <summary>
        /// Line count for the current index, e.g. index 3 gives 10 lines.
        /// </summary>
        public int PrizeLinesBet
        {
            get { return GetPrizeLinesBetFromIndex(prizeLinesBetIndex); }
        }

        #region Raffler

        private int aumento;

        public int Aumento
        {
            get { return aumento; }
            set { aumento = value; }
        }

        private int grand;

        public int Grand
        {
            get { return grand; }
            set { grand = value; }
        }

        private int major;

        public int Major
        {
            get { return major; }
            set { major = value; }
        }

        private int minor;

        public int Minor
        {
            get { return minor; }
            set { minor = value; }
        }

        #endregion Raffler

        #region Game Logic

        private List<EarnedPrize> earnedPrizes;

        public List<EarnedPrize> EarnedPrizes
        {
            get
            {
                // The value is computed from the start raffler's current grid and then cached; it
                // stays the same until ClearEarnedPrizes sets it back to null, which makes the
                // next read recompute.
                if (earnedPrizes == null)
                    earnedPrizes = CalculateEarnedPrizes(references.startRaffler.Current);

                return earnedPrizes;
            }
        }

        private int gain;

        public int Gain
        {
            get { return gain; }
            set
            {
                // Only increases count toward GameGain: going from 0 to 50 adds 50, while going
                // back from 50 to 0 adds nothing.
                int dif = value - gain;
                gain = value;

                if (dif > 0)
                    GameGain += dif;
            }
        }

        private int gameGain;

        /// <summary>
        /// Running total of positive Gain changes; only ClearGameGain resets it.
        /// </summary>
        public int GameGain
        {
            get { return gameGain; }
            private set { gameGain = value; }
        }

        #endregion Game Logic

        /// <summary>
        /// Builds the lines, the prizes and a FreeGameController, then gives every AbstractRaffler
        /// found in the scene this controller, that same free-game controller and both databases.
        /// The empty activePrizeLines list is created here, so the index setter must not run
        /// earlier.
        /// </summary>
        private void Awake()
        {
            CreatePrizeLines();
            CreatePrizes();

            activePrizeLines = new List<PrizeLine>();

            references.freeGameController = new FreeGameController();

            AbstractRaffler[] raffers = FindObjectsOfType<AbstractRaffler>();

            foreach (AbstractRaffler raffer in raffers)
            {
                raffer.Controller = this;
                raffer.FreeGameController = references.freeGameController;

                raffer.PlayerDatabase = Databases.Player;
                raffer.GameDatabase = Databases.TorveRo;
            }

            // Clearing first keeps the Add calls below from throwing on a duplicate key if the
            // table already holds entries.
            pctAcum.Clear();
            pctAcum.Add(40, 100);
            pctAcum.Add(35, 100);
            pctAcum.Add(30, 100);
            pctAcum.Add(25, 100);
            pctAcum.Add(20, 100);
            pctAcum.Add(15, 100);
            pctAcum.Add(10, 100);
            pctAcum.Add(5, 100);
        }

        /// <summary>
        /// Detaches the pay handler so LockCheck stops calling into this controller once it is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if (LockCheck.instance != null)
            {
                LockCheck.instance.onPay -= onPaga;
            }
        }

        private void Start()
        {
            GetComponent<ConfigureState>().enabled = true;

            // Removing the handler before adding it keeps onPaga attached only once, even if it
            // was already subscribed.
            if (LockCheck.instance != null)
            {
                LockCheck.instance.onPay -= onPaga;
            }
            LockCheck.instance.onPay += onPaga;

            if (isHallo)
            {
                // Each current value falls back to the tier's stored minimum and then to the
                // literal, so with nothing saved, Grand starts at 100000.
                JackPrizes[3] = PlayerPrefs.GetInt("GrandHM", PlayerPrefs.GetInt("GrandHMMin", 100000));
                JackPrizes[2] = PlayerPrefs.GetInt("MajorHM", PlayerPrefs.GetInt("MajorHMMin", 40000));
                JackPrizes[1] = PlayerPrefs.GetInt("MinorHM", PlayerPrefs.GetInt("MinorHMMin", 20000));
                JackPrizes[0] = PlayerPrefs.GetInt("MiniHM", PlayerPrefs.GetInt("MiniHMMin", 10000));

                MaxPrizes[3] = PlayerPrefs.GetInt("GrandHMMax", PlayerPrefs.GetInt("GrandHMMin", 200000));
                MaxPrizes[2] = PlayerPrefs.GetInt("MajorHMMax", PlayerPrefs.GetInt("GrandHMMin", 80000));
                MaxPrizes[1] = PlayerPrefs.GetInt("MinorHMMax", PlayerPrefs.GetInt("GrandHMMin", 40000));
                MaxPrizes[0] = PlayerPrefs.GetInt("MiniHMMax", PlayerPrefs.GetInt("GrandHMMin", 20000));
            }

            // Same label refresh as the Bet setter, run here because the loaded jackpots have
            // replaced the initial values.
            if (isHallo && bet <= 40)
            {
                for (int i = 0; i < 4; i++)
                    txtPrizes[i].text = ((JackPrizes[i] / 100) * pctAcum[Bet] / variaveis.CurrentGameCoin).ToString();
            }
        }
        /// <summary>
        /// Adds val to tier Prize (0 Mini up to 3 Grand), caps the result at MaxPrizes and persists
        /// it. Example: Grand at 195000 with val 10000 gives 205000, which is capped to 200000 and
        /// saved. A Prize outside 0 to 3 changes no value, but the labels are still refreshed and
        /// PlayerPrefs is still saved.
        /// </summary>
        public void UpdateJackPrize(int Prize, int val)
        {
            if (Prize == 3)
            {
                JackPrizes[Prize] += val;
                if (JackPrizes[Prize] > MaxPrizes[Prize])
                    JackPrizes[Prize] = MaxPrizes[Prize];

                PlayerPrefs.SetInt("GrandHM", JackPrizes[Prize]);
            }
            else if (Prize == 2)
            {
                JackPrizes[Prize] += val;
                if (JackPrizes[Prize] > MaxPrizes[Prize])
                    JackPrizes[Prize] = MaxPrizes[Prize];

                PlayerPrefs.SetInt("MajorHM", JackPrizes[Prize]);
            }
            else if (Prize == 1)
            {
                JackPrizes[Prize] += val;
                if (JackPrizes[Prize] > MaxPrizes[Prize])
                    JackPrizes[Prize] = MaxPrizes[Prize];

                PlayerPrefs.SetInt("MinorHM", JackPrizes[Prize]);
            }
            else if (Prize == 0)
            {
                JackPrizes[Prize] += val;
                if (JackPrizes[Prize] > MaxPrizes[Prize])
                    JackPrizes[Prize] = MaxPrizes[Prize];

                PlayerPrefs.SetInt("MiniHM", JackPrizes[Prize]);
            }

            if (isHallo && bet <= 40)
            {
                for (int i = 0; i < 4; i++)
                    txtPrizes[i].text = ((JackPrizes[i] / 100) * pctAcum[Bet] / variaveis.CurrentGameCoin).ToString();
            }
            // Writes PlayerPrefs to disk so the new jackpot survives the app closing.
            PlayerPrefs.Save();
        }
        /// <summary>
        /// Sets tier Prize back to its stored minimum, defaulting to the initial literal, and
        /// persists it; labels refresh the same way as in UpdateJackPrize.
        /// </summary>
        public void ResetJackPrize(int Prize)
        {
            if (Prize == 3)
            {
                JackPrizes[Prize] = PlayerPrefs.GetInt("GrandHMMin", 100000);
                PlayerPrefs.SetInt("GrandHM", JackPrizes[Prize]);
            }
            else if (Prize == 2)
            {
                JackPrizes[Prize] = PlayerPrefs.GetInt("MajorHMMin", 40000);
                PlayerPrefs.SetInt("MajorHM", JackPrizes[Prize]);
            }
            else if (Prize == 1)
            {
                JackPrizes[Prize] = PlayerPrefs.GetInt("MinorHMMin", 20000);
                PlayerPrefs.SetInt("MinorHM", JackPrizes[Prize]);
            }
            else if (Prize == 0)
            {
                JackPrizes[Prize] = PlayerPrefs.GetInt("MiniHMMin", 10000);
                PlayerPrefs.SetInt("MiniHM", JackPrizes[Prize]);
            }

            if (isHallo && bet <= 40)
            {
                for (int i = 0; i < 4; i++)
                    txtPrizes[i].text = ((JackPrizes[i] / 100) * pctAcum[Bet] / variaveis.CurrentGameCoin).ToString();
            }
            PlayerPrefs.Save();
        }
        /// <summary>
        /// Handler for LockCheck's onPay event; going through the Credits setter also persists the
        /// zero.
        /// </summary>
        private void onPaga()
        {
            Credits = 0;
        }
        public void ClearEarnedPrizes()
        {
            earnedPrizes = null;
        }

        public void ClearGameGain()
        {
            GameGain = 0;
        }

        /// <summary>
        /// Each Lines array gives, for reels 0 to 4 in order, the row (0 to 2) the line passes
        /// through, and CalculateEarnedPrizes reads matrix[row, reel]. List order matters because
        /// only the first PrizeLinesBet entries are played; with 3 lines, for example, those are
        /// rows 1, 0 and 2 straight across.
        /// </summary>
        private void CreatePrizeLines()
        {
            List<PrizeLine> lPrizeLines = new List<PrizeLine>
                                          {
                                              new PrizeLine {Index = 1, Lines = new[] {1, 1, 1, 1, 1}},
                                              new PrizeLine {Index = 2, Lines = new[] {0, 0, 0, 0, 0}},
                                              new PrizeLine {Index = 3, Lines = new[] {2, 2, 2, 2, 2}},
                                              new PrizeLine {Index = 4, Lines = new[] {0, 1, 2, 1, 0}},
                                              new PrizeLine {Index = 5, Lines = new[] {2, 1, 0, 1, 2}},
                                              new PrizeLine {Index = 6, Lines = new[] {1, 0, 1, 2, 1}},
                                              new PrizeLine {Index = 7, Lines = new[] {1, 2, 1, 0, 1}},
                                              new PrizeLine {Index = 8, Lines = new[] {0, 0, 1, 2, 2}},
                                              new PrizeLine {Index = 9, Lines = new[] {2, 2, 1, 0, 0}},
                                              new PrizeLine {Index = 10, Lines = new[] {0, 0, 1, 2, 1}},
                                              new PrizeLine {Index = 11, Lines = new[] {2, 2, 1, 0, 1}},
                                              new PrizeLine {Index = 12, Lines = new[] {1, 1, 0, 1, 1}},
                                              new PrizeLine {Index = 13, Lines = new[] {1, 1, 2, 1, 1}},
                                              new PrizeLine {Index = 14, Lines = new[] {2, 2, 2, 1, 0}},
                                              new PrizeLine {Index = 15, Lines = new[] {0, 0, 0, 1, 2}},
                                              new PrizeLine {Index = 16, Lines = new[] {2, 1, 0, 0, 0}},
                                              new PrizeLine {Index = 17, Lines = new[] {0, 1, 2, 2, 2}},
                                              new PrizeLine {Index = 18, Lines = new[] {1, 2, 2, 2, 1}},
                                              new PrizeLine {Index = 19, Lines = new[] {1, 0, 0, 0, 1}},
                                              new PrizeLine {Index = 20, Lines = new[] {1, 2, 1, 0, 0}},
                                              new PrizeLine {Index = 21, Lines = new[] {1, 0, 1, 2, 2}},
                                              new PrizeLine {Index = 22, Lines = new[] {2, 1, 0, 1, 0}},
                                              new PrizeLine {Index = 23, Lines = new[] {0, 1, 2, 1, 2}},
                                              new PrizeLine {Index = 24, Lines = new[] {1, 0, 1, 0, 1}},
                                              new PrizeLine {Index = 25, Lines = new[] {1, 2, 1, 2, 1}}
                                          };

            prizeLines = lPrizeLines;
        }

        /// <summary>
        /// Figures 0 to 9 are cast from int, so those enum values get the reward prizes. Order in
        /// prizes matters because GetLineEarnedPrize and GetScreenEarnedPrize take the first
        /// enabled match.
        /// </summary>
        private void CreatePrizes()
        {
            prizes = new List<Prize>();

            for (int i = 0; i <= 9; i++)
                CreateNormalPrizes((Figure)i);

            CreateFreeGamePrize();
            CreateJackpotPrize();

            if (isHallo)
            {
                CreateCalderon();
                CreateFJ();
            }
        }

        /// <summary>
        /// Adds three TogetherInLine prizes, for 3, 4 and 5 in a row; a figure not covered by the
        /// switch only logs a warning and still gets three prizes with reward 0.
        /// </summary>
        private void CreateNormalPrizes(Figure figure)
        {
            int reward3 = 0;
            int reward4 = 0;
            int reward5 = 0;

            switch (figure)
            {
                case Figure.GameShow:
                    reward3 = 2;
                    reward4 = 20;
                    reward5 = 250;
                    break;
                case Figure.Camera:
                    reward3 = 5;
                    reward4 = 50;
                    reward5 = 500;
                    break;
                case Figure.Money:
                    reward3 = 10;
                    reward4 = 75;
                    reward5 = 750;
                    break;
                case Figure.Ring:
                    reward3 = 15;
                    reward4 = 150;
                    reward5 = 1000;
                    break;
                case Figure.Car:
                    reward3 = 20;
                    reward4 = 200;
                    reward5 = 1500;
                    break;
                case Figure.House:
                    reward3 = 30;
                    reward4 = 250;
                    reward5 = 2000;
                    break;
                case Figure.Ship:
                    reward3 = 40;
                    reward4 = 300;
                    reward5 = 2500;
                    break;
                case Figure.Airplane:
                    reward3 = 50;
                    reward4 = 400;
                    reward5 = 3000;
                    break;
                case Figure.Girl:
                    reward3 = 100;
                    reward4 = 1000;
                    reward5 = 4500;
                    break;
                case Figure.Man:
                    reward3 = 250;
                    reward4 = 2000;
                    reward5 = 6000;
                    break;

                default:
                    Debug.LogWarning(figure + " is not a reward prize");
                    break;
            }

            prizes.Add(new RewardPrize
                       {
                           Enabled = true,
                           Figure = figure,
                           FigureTarget = 3,
                           Reward = reward3,
                           CheckType = PrizeCheckType.TogetherInLine
                       });

            prizes.Add(new RewardPrize
                       {
                           Enabled = true,
                           Figure = figure,
                           FigureTarget = 4,
                           Reward = reward4,
                           CheckType = PrizeCheckType.TogetherInLine
                       });

            prizes.Add(new RewardPrize
                       {
                           Enabled = true,
                           Figure = figure,
                           FigureTarget = 5,
                           Reward = reward5,
                           CheckType = PrizeCheckType.TogetherInLine
                       });
        }

        /// <summary>
        /// The three enabled SeparatedInLine entries cover 3, 4 or 5 free-game figures anywhere on
        /// a line; the on-screen entry is disabled, so CalculateEarnedPrizes leaves it out of its
        /// screen checks.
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
        /// Three or more jackpot figures anywhere on the grid match this prize; as a SpecialPrize,
        /// it adds nothing in CalculateGain.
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

        private void CreateCalderon()
        {
            prizes.Add(new SpecialPrize
            {
                Enabled = true,
                Figure = Figure.House,
                FigureTarget = 3,
                CheckType = PrizeCheckType.TogetherInLine
            });
        }

        /// <summary>
        /// With this entry Man counts as an on-screen figure: the line pass stops paying Man runs,
        /// and the screen pass pays for a single Man anywhere on the grid.
        /// </summary>
        private void CreateFJ()
        {
            prizes.Add(new SpecialPrize
            {
                Enabled = true,
                Figure = Figure.Man,
                FigureTarget = 1,
                CheckType = PrizeCheckType.OnScreen
            });
        }

        /// <summary>
        /// Takes the first PrizeLinesBet lines in list order; index 0 or an unknown index gives an
        /// empty set, so the line and separated passes find nothing.
        /// </summary>
        private void UpdateActivePrizeLines()
        {
            activePrizeLines.Clear();

            for (int i = 0; i < PrizeLinesBet; i++)
                activePrizeLines.Add(prizeLines[i]);
        }

        /// <summary>
        /// Maps 1 to 5 onto 3, 5, 10, 15 and 25 lines; any other index, including 0, gives 0 lines.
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

        /// <summary>
        /// Reverses GetPrizeLinesBetFromIndex for 3, 5, 10, 15 and 25; a count of 1 and any
        /// unlisted count both give index 0, which maps back to 0 lines.
        /// </summary>
        public int GetIndexOfPrizeLinesBet(int prizeLinesBet)
        {
            switch (prizeLinesBet)
            {
                case 1:
                    return 0;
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
        /// Scores a grid read as matrix[row, reel], with at least 3 rows and 5 reels, against the
        /// enabled prizes and returns every match; one spin can yield entries from all three
        /// passes.
        /// </summary>
        public List<EarnedPrize> CalculateEarnedPrizes(Figure[,] matrix)
        {
            List<EarnedPrize> earnedPrizes = new List<EarnedPrize>();
            List<Prize> screenPrizes = prizes.FindAll(
                f => f.CheckType == PrizeCheckType.OnScreen && f.Enabled);
            List<Prize> separatePrizes = prizes.FindAll(
                g => g.CheckType == PrizeCheckType.SeparatedInLine && g.Enabled);

            // Considerar primeiro prêmios de linha

            foreach (PrizeLine prizeLine in activePrizeLines)
            {
                // Line pass: walks the line's five cells left to right, keeping the current run of
                // equal figures in lastFigure and slotIndexes.
                Figure? lastFigure = null;
                List<SlotIndex> slotIndexes = new List<SlotIndex>();

                for (int i = 0; i < 5; i++)
                {
                    int lineIndex = prizeLine.Lines[i];
                    Figure currentFigure = matrix[lineIndex, i];
                    bool currentInSeparatedPrize = separatePrizes.Exists(h => h.Figure == currentFigure);

                    // A figure with an enabled SeparatedInLine prize ends this line's walk at
                    // once, before any pending run is checked.
                    if (currentInSeparatedPrize)
                        break;

                    bool currentInScreenPrize = screenPrizes.Exists(k => k.Figure == currentFigure);

                    // Only a figure without an on-screen prize can open the first run; an
                    // on-screen figure reaching this point falls to the else branch, where it
                    // becomes lastFigure, but its runs are never paid.
                    if (lastFigure == null && !currentInScreenPrize)
                    {
                        lastFigure = currentFigure;
                        slotIndexes.Add(
                            new SlotIndex
                            {
                                Line = lineIndex,
                                Row = i
                            });
                    }
                    else
                    {
                        if (lastFigure == currentFigure)
                        {
                            slotIndexes.Add(
                                new SlotIndex
                                {
                                    Line = lineIndex,
                                    Row = i
                                });

                            // A run that lasts to the fifth reel pays here. Example: Ring, Car,
                            // Car, Car, Car restarts at reel 1 and ends with a Car run of 4, so
                            // the four-Car prize is looked up.
                            if (i == 4 && slotIndexes.Count >= 3 && !currentInScreenPrize)
                            {
                                LineEarnedPrize earnedPrize = GetLineEarnedPrize(currentFigure, slotIndexes, prizeLine);

                                // Null when no enabled prize has this figure with this exact
                                // count.
                                if (earnedPrize != null)
                                    earnedPrizes.Add(earnedPrize);
                            }
                        }
                        else
                        {
                            // A run broken by a different figure pays if it reached 3, and the
                            // break stops the line so only that run counts. Example: Car, Car,
                            // Car, Ring, Ring pays three Cars and ignores the Rings.
                            if (slotIndexes.Count >= 3 && !screenPrizes.Exists(s => s.Figure == lastFigure))
                            {
                                LineEarnedPrize earnedPrize = GetLineEarnedPrize(lastFigure.Value, slotIndexes,
                                                                                 prizeLine);

                                if (earnedPrize != null)
                                    earnedPrizes.Add(earnedPrize);

                                break;
                            }

                            // The run was too short or belongs to an on-screen figure, so a new
                            // run starts at the current figure.
                            lastFigure = currentFigure;
                            slotIndexes.Clear();
                            slotIndexes.Add(
                                new SlotIndex
                                {
                                    Line = lineIndex,
                                    Row = i
                                });
                        }
                    }
                }
            }

            // Depois, prêmios que são advindos da junção dos outros

            foreach (PrizeLine prizeLine in activePrizeLines)
            {
                // Separated pass: counts matching cells on the line wherever they sit, so
                // free-game figures on reels 0, 2 and 4 count 3.
                foreach (Prize prize in separatePrizes)
                {
                    List<SlotIndex> slotIndexes = new List<SlotIndex>();

                    for (int i = 0; i < 5; i++)
                    {
                        int lineIndex = prizeLine.Lines[i];
                        Figure currentFigure = matrix[lineIndex, i];

                        if (currentFigure == prize.Figure)
                        {
                            slotIndexes.Add(
                                new SlotIndex
                                {
                                    Line = lineIndex,
                                    Row = i
                                });
                        }
                    }

                    // Exact equality means that, of the 3, 4 and 5 entries, only the one whose
                    // target equals the count fires for a given line.
                    if (slotIndexes.Count == prize.FigureTarget)
                    {
                        LineEarnedPrize earnedPrize = GetLineEarnedPrize(prize.Figure, slotIndexes, prizeLine);

                        if (earnedPrize != null)
                            earnedPrizes.Add(earnedPrize);
                    }
                }
            }

            // Por fim, prêmios que são considerados na tela no geral

            List<ScreenPrizeCounter> screenPrizeCounters = new List<ScreenPrizeCounter>();

            // Screen pass: one counter per enabled on-screen prize, filled from all 15 cells of
            // the 3-by-5 grid.
            foreach (Prize screenPrize in screenPrizes)
            {
                screenPrizeCounters.Add(
                    new ScreenPrizeCounter
                    {
                        prize = screenPrize
                    });
            }

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    Figure currentFigure = matrix[i, j];
                    List<ScreenPrizeCounter> prizeCounters = screenPrizeCounters.FindAll(
                        u => u.prize.Figure == currentFigure);

                    foreach (ScreenPrizeCounter prizeCounter in prizeCounters)
                        prizeCounter.slotIndexes.Add(
                            new SlotIndex
                            {
                                Line = i,
                                Row = j
                            });
                }
            }

            foreach (ScreenPrizeCounter prizeCounter in screenPrizeCounters)
            {
                // Pays once the count reaches the target, e.g. 4 jackpot figures meet a target of
                // 3. GetScreenEarnedPrize finds a prize here, because each counter's own prize is
                // an enabled on-screen prize for that figure.
                if(prizeCounter.slotIndexes.Count >= prizeCounter.prize.FigureTarget)
                    earnedPrizes.Add(GetScreenEarnedPrize(prizeCounter.prize.Figure, prizeCounter.slotIndexes));
            }

            return earnedPrizes;
        }

        /// <summary>
        /// Sums Reward times the controller's Bet over RewardPrize entries only, applies the
        /// free-game multiplier when free games are enabled, then scales by CurrentGameCoin.
        /// Example: three Cars (reward 20) at Bet 5 give 100; a multiplier of 2 makes 200; a coin
        /// value of 1 returns 200.
        /// </summary>
        public int CalculateGain(Figure[,] matrix)
        {
            int gain = 0;
            List<EarnedPrize> prizes = CalculateEarnedPrizes(matrix);
            foreach (EarnedPrize prize in prizes)
            {
                RewardPrize rewardPrize = prize.PrizeInfo as RewardPrize;

                if (rewardPrize != null)
                    gain += rewardPrize.Reward * references.controller.Bet;
            }

            if (references.freeGameController.Enabled)
                gain *= references.freeGameController.Multiplication;

            return gain*variaveis.CurrentGameCoin;
        }

        private LineEarnedPrize GetLineEarnedPrize(Figure figure, List<SlotIndex> slotIndexes, PrizeLine prizeLine)
        {
            // Matches on figure and exact run length, so a run of 3 finds the 3 entry; the result
            // holds the caller's slotIndexes list itself, not a copy.
            Prize prize = prizes.Find(d => d.Figure == figure && d.FigureTarget == slotIndexes.Count && d.Enabled);

            if (prize == null)
                return null;

            return new LineEarnedPrize
                   {
                       PrizeInfo = prize,
                       SlotIndexes = slotIndexes,
                       PrizeLine = prizeLine
                   };
        }

        private ScreenEarnedPrize GetScreenEarnedPrize(Figure figure, List<SlotIndex> slotIndexes)
        {
            // Takes the first enabled on-screen prize for the figure without checking its target,
            // since the caller has already compared the count.
            Prize prize = prizes.Find(c => c.Figure == figure && c.Enabled && c.CheckType == PrizeCheckType.OnScreen);

            if (prize == null)
                return null;

            return new ScreenEarnedPrize
                   {
                       PrizeInfo = prize,
                       SlotIndexes = slotIndexes
                   };
        }
    }
}
