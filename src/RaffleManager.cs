/*
 * Decides the outcome of each bingo round instead of drawing it at random. StartRaffle builds the
 * drawn-number list for the player's cards. A rotating routine of levels, a cycling luck mode, a
 * per-period level limiter and max-rate caps on the gain-to-spent ratio decide which prize
 * patterns get completed. RaffleExtra then adds one number per paid extra ball, tentatively
 * completing a near-finished prize and undoing it if the rate cap, limiter, a probability roll or
 * a prohibited prize rejects it. Spent and gain totals persist in PlayerPrefs through Statistics
 * groups chosen by bet size. The expected call order is SetCards, StartRaffle, any number of
 * RaffleExtra calls, then GetAllRaffledNumbers and FinishGame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using OPS.Obfuscator.Attribute;
using UnityEngine;

#pragma warning disable 0618

[DoNotObfuscateClass]
public abstract class RaffleManager
{
    /// <summary>
    /// Subclass hook run from the base constructor, after ConfigureMaxRates and before UpdatePrizes
    /// and CreateLevelLimiter. It must supply the levels, bingoPrize and the level limiter settings
    /// that those steps read right after it. Because C# runs the base constructor first, the
    /// subclass constructor body has not executed yet when this is called.
    /// </summary>
    protected abstract void Configure();
    
    /// <summary>
    /// Set by every construction, so Instance returns the most recently built manager.
    /// </summary>
    private static RaffleManager instance;

    /// <summary>
    /// PlayerPrefs key for the game counter. The default of -1 makes the first StartRaffle
    /// increment it to 0.
    /// </summary>
    private const string PF_GAME_COUNT = "Bingo-GameCount";
    /// <summary>
    /// Size of the leading block of raffledNumbers that ShuffleRaffledNumbers keeps separate when
    /// the accumulated prize was placed, so numbers never cross from one side of this position to
    /// the other.
    /// </summary>
    protected const int ACCUMULATED_NUMBERS_AMOUNT = 30;

    /// <summary>
    /// True between RaffleExtra and the next StartRaffle. While set, CalculateTotalGain adds
    /// accumulatedRewardBingoDiff on top of the prize payouts.
    /// </summary>
    private bool inRaffleExtra;

    /// <summary>
    /// Base reward of bingoPrize during extra balls, multiplied by RewardMultiplier there; during
    /// the start raffle bingoPrize pays accumulatedReward as a fixed amount instead.
    /// </summary>
    private int bingoReward;
    private int accumulatedReward;
    /// <summary>
    /// Difference between the accumulated payout and the bingo payout for this bet, set when the
    /// accumulated prize is placed. Example: accumulatedReward 5000, bingoReward 100, multiplier 3
    /// gives 4700, which keeps the total at 5000 once extras switch bingo back to 300.
    /// </summary>
    private int accumulatedRewardBingoDiff;

    /// <summary>
    /// Flat list rebuilt by UpdatePrizes from the level prizes plus bingoPrize; the boolean lists
    /// in TestParameters are indexed by this order.
    /// </summary>
    private List<Prize> prizes;
    /// <summary>
    /// Prizes that the ordinary selection paths must not complete. ProhibitedPrizeWasRaffled
    /// rejects any tentative insert that finishes one of them on any card.
    /// </summary>
    protected List<Prize> prohibitedPrizes;
    /// <summary>
    /// Prizes that HasExtraEnablerPrize checks for being exactly one number short, and that
    /// TryToInsertExtraEnablerPrize tries to set up.
    /// </summary>
    private List<Prize> extraOpenerPrizes;
    private List<Level> levels;
    private List<Routine> routines;
    /// <summary>
    /// Distinct numbers across all cards, filled by SetCards. Each StartRaffle copies it into
    /// availableNumbers, and InsertNumber and RemoveNumber move numbers between availableNumbers
    /// and raffledNumbers.
    /// </summary>
    private List<int> gameNumbers;
    protected List<int> raffledNumbers;
    private List<int> availableNumbers;
    /// <summary>
    /// Each card is a list of numbers addressed by the positions stored in a prize Pattern.
    /// </summary>
    protected List<List<int>> cards;
    private List<LuckMode> luckModes;
    private LevelLimiter levelLimiter;
    private Statistics statistics;
    /// <summary>
    /// Ascending bet thresholds that UpdateStatisticsGroupLevel counts to pick the statistics
    /// group; statisticsMaxBidLevel remembers the maxBid they were built for.
    /// </summary>
    private List<int> statisticsBidLevels;
    private int statisticsMaxBidLevel;

    /// <summary>
    /// Three caps on the gain rate. The static cap starts at StatsParameters.MaxRate and moves with
    /// luck modes. The low cap is recomputed on each spend. The high cap follows the low one plus
    /// an offset.
    /// </summary>
    private MaxRate staticMaxRate;
    private MaxRate lowMaxRate;
    private MaxRate highMaxRate;
    protected Prize bingoPrize;

    /// <summary>
    /// Games started so far, persisted at FinalizeGame. Routines and luck modes measure their
    /// progress against it.
    /// </summary>
    private int gameCount;

    /// <summary>
    /// Count of distinct card numbers; CompleteWithZeros pads raffledNumbers up to it and
    /// GetAllRaffledNumbers fills up to it.
    /// </summary>
    private int totalNumbers;
    private CurrentRoutine currentRoutine;
    protected CurrentLevel currentLevel;
    private CurrentLuckMode currentLuckMode;
    private int luckModeStartGame;
    private int luckModeFinishGame;

    /// <summary>
    /// Dirty flag for the instant gain values, set by InsertNumber and RemoveNumber with
    /// FlagChangeTo.True and consumed by UpdateInstantTotalGain.
    /// </summary>
    protected bool needToUpdateInstantTotalGain;
    /// <summary>
    /// Group gain including this round's provisional payout; globalInstantTotalGain is the same
    /// figure measured against the global totals.
    /// </summary>
    private int instantTotalGain;
    private int globalInstantTotalGain;
    /// <summary>
    /// Payout already on the board when ResetBalances ran. It is subtracted from later gain figures
    /// so the prize that triggered the reset is not counted against the freshly zeroed totals.
    /// </summary>
    private int gainToDecrease;
    /// <summary>
    /// Key into statistics, recomputed from the spent amount at each StartRaffle.
    /// </summary>
    private int statisticsGroupLevel;
    private MaxPrizeController maxPrizeController;

    /// <summary>
    /// Set when bingoPrize was placed during the start raffle. It blocks BingoAvailable for the
    /// rest of the round and makes ShuffleRaffledNumbers shuffle in two blocks.
    /// </summary>
    protected bool accumulatedRaffled;
    /// <summary>
    /// True from StartRaffle until FinishGame, so a second FinishGame for the same round does
    /// nothing.
    /// </summary>
    protected bool playing;

    /// <summary>
    /// The order matters. Max rates come first because the default level builders reference
    /// LowMaxRate and HighMaxRate. Configure comes next, so UpdatePrizes and CreateLevelLimiter see
    /// its levels and bingoPrize. The saved luck mode comes last because ApplyLuckModeChanges
    /// writes into those levels.
    /// </summary>
    public RaffleManager()
    {
        instance = this;

        CurrentTestParameters = new TestParameters();

        prizes = new List<Prize>();
        prohibitedPrizes = new List<Prize>();
        extraOpenerPrizes = new List<Prize>();
        levels = new List<Level>();
        gameNumbers = new List<int>();
        raffledNumbers = new List<int>();
        cards = new List<List<int>>();
        routines = new List<Routine>();
        luckModes = new List<LuckMode>();

        // Falls back to -1 when nothing is saved, so the first game played gets count 0.
        gameCount = PlayerPrefs.GetInt(PF_GAME_COUNT, -1);
        RaffledPrizes = new List<PrizeInCard>();

        statistics = new Statistics();
        // Persisted totals are loaded before anything reads StatisticsGroup or GlobalTotalSpent.
        statistics.LoadAll();

        statisticsBidLevels = new List<int>();
        
        maxPrizeController = new MaxPrizeController();

        ConfigureMaxRates();
        Configure();
        UpdatePrizes();
        CreateLevelLimiter();

        // TryToRestore returns null when no mode was saved; the first StartRaffle then creates one
        // in UpdateLuckMode. A restored mode has its probability and MaxRateChange reapplied here,
        // because staticMaxRate was just rebuilt from StatsParameters.MaxRate.
        currentLuckMode = CurrentLuckMode.TryToRestore(luckModes);
        if (currentLuckMode != null)
        {
            ApplyLuckModeChanges();
        }

        // Added after UpdatePrizes, so bingoPrize sits in both lists. Ordinary prize attempts drop
        // or reject it, while TryToInsertAccumulated and the bingo branch of
        // InsertNumberInRaffleExtra place it directly.
        prohibitedPrizes.Add(bingoPrize);
    }

    public static RaffleManager Instance
    {
        get
        {
            return instance;
        }
    }

    public event Action OnGameStarted;
    public event Action<int> OnGameFinished;
    public event Action<List<PrizeInCard>> OnRaffledPrizesUpdate;

    /// <summary>
    /// Target count of real numbers in the start raffle. CompleteStartNumbersWithNeutral fills up
    /// to it, and TryToInsertPrize rejects a prize whose numbers push the list past it.
    /// </summary>
    public int StartNumbersAmount { get; protected set; }
    public int ExtraNumbersAmount { get; protected set; }

    protected virtual int TotalNumbers
    {
        get
        {
            return totalNumbers;
        }
        set
        {
            totalNumbers = value;
        }
    }

    public MaxRate StaticMaxRate
    {
        get
        {
            return staticMaxRate;
        }
    }

    public MaxRate LowMaxRate
    {
        get
        {
            return lowMaxRate;
        }
    }

    public MaxRate HighMaxRate
    {
        get
        {
            return highMaxRate;
        }
    }

    /// <summary>
    /// Highest of the three caps, used as the ceiling when no level-specific cap applies. Example:
    /// static 0.9, low 0.85, high 0.95 gives 0.95.
    /// </summary>
    private float MaxRateValue
    {
        get
        {
            return Mathf.Max(StaticMaxRate.Value, LowMaxRate.Value, HighMaxRate.Value);
        }
    }
    
    private float MaxRateValueInterno
    {
        get
        {
            return Mathf.Max(
                StaticMaxRate.Value
                , LowMaxRate.Value
                , HighMaxRate.Value);
        }
    }

    private Level MaxLevel
    {
        get
        {
            return levels.OrderByDescending(a => a.Index).First();
        }
    }

    /// <summary>
    /// Group gain, including the provisional payout, divided by group spent. Example: spent 1000
    /// and instant gain 850 give 0.85. It returns 0 when nothing was spent, and reading it may
    /// trigger a recalculation through InstantTotalGain.
    /// </summary>
    public float InstantGainRate
    {
        get
        {
            if (StatisticsGroup.TotalSpent == 0)
            {
                return 0;
            }

            return (float)InstantTotalGain / StatisticsGroup.TotalSpent;
        }
    }

    /// <summary>
    /// Recomputes lazily, only when a number move has marked the value dirty.
    /// </summary>
    public int InstantTotalGain
    {
        get
        {
            UpdateInstantTotalGain();
            return instantTotalGain;
        }
    }

    public int GlobalInstantTotalGain
    {
        get
        {
            UpdateInstantTotalGain();
            return globalInstantTotalGain;
        }
    }

    public int TotalSpent
    {
        get
        {
            return StatisticsGroup.TotalSpent;
        }
    }

    /// <summary>
    /// Positive when the group has taken in more than it paid out. Example: spent 1000 and instant
    /// gain 850 give 150.
    /// </summary>
    public int StatisticsGroupBalance
    {
        get
        {
            return TotalSpent - InstantTotalGain;
        }
    }

    public int GlobalBalance
    {
        get
        {
            return GlobalTotalSpent - GlobalInstantTotalGain;
        }
    }

    /// <summary>
    /// Set by StartRaffle as spent / bet with integer division, and passed to
    /// Prize.GetCurrentReward for non-fixed rewards.
    /// </summary>
    public int RewardMultiplier { get; set; }

    /// <summary>
    /// The Statistics indexer returns null for a level other than 1 to 3, so a group level outside
    /// that range yields null here.
    /// </summary>
    public Statistics.Group StatisticsGroup
    {
        get
        {
            return statistics[statisticsGroupLevel];
        }
    }

    /// <summary>
    /// The getter tolerates a null bingoPrize; the setter does not.
    /// </summary>
    public bool AccumulatedActive
    {
        get
        {
            return bingoPrize != null && bingoPrize.Active;
        }
        set
        {
            bingoPrize.Active = value;
        }
    }

    public int AccumulatedReward
    {
        set
        {
            accumulatedReward = value;
        }
    }

    protected int BingoReward
    {
        set
        {
            bingoReward = value;
        }
    }

    public int GlobalTotalSpent
    {
        get
        {
            return statistics.GlobalTotalSpent;
        }
    }

    public CurrentLuckMode ActualLuckMode
    {
        get
        {
            return currentLuckMode;
        }
    }

    public int GameCount
    {
        get
        {
            return gameCount;
        }
    }

    public List<Prize> Prizes
    {
        get
        {
            return prizes;
        }
    }

    /// <summary>
    /// Checks every prohibited prize on every card against the current raffledNumbers. Callers use
    /// it after a tentative insert to reject an attempt that finished one of them by accident.
    /// </summary>
    protected bool ProhibitedPrizeWasRaffled
    {
        get
        {
            foreach (var prize in prohibitedPrizes)
            {
                foreach (var card in cards)
                {
                    if (prize.CheckVictory(card, raffledNumbers))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Bingo may be given only when the accumulated prize was not placed this round, the max-prize
    /// schedule has a bingo slot at its front, and the group balance is at least
    /// MinBalanceForBingo. Example: balance 150 against a minimum of 200 blocks it.
    /// </summary>
    protected virtual bool BingoAvailable
    {
        get
        {
            return
                !accumulatedRaffled &&
                maxPrizeController.BingoAvailable &&
                !(StatisticsGroupBalance < StatisticsGroup.MinBalanceForBingo);
        }
    }

    /// <summary>
    /// Needs an accumulated slot at the front of the schedule and a global balance of at least
    /// StatsParameters.MinBalanceForAccumulated.
    /// </summary>
    protected virtual bool AccumulatedAvailable
    {
        get
        {
            return
                maxPrizeController.AccumulatedAvailable &&
                !(GlobalBalance < StatsParameters.MinBalanceForAccumulated);
        }
    }

    protected int LevelLimiterPeriodSize { get; set; }
    protected bool LevelLimiterEnabled { get; set; }

    public List<PrizeInCard> RaffledPrizes
    {
        get;
        private set;
    }

    /// <summary>
    /// True as soon as any card is exactly one number short of any extra opener prize.
    /// </summary>
    public bool HasExtraEnablerPrize
    {
        get
        {
            foreach (var card in cards)
            {
                foreach (var prize in extraOpenerPrizes)
                {
                    if (prize.GetRemainderNumbers(card, raffledNumbers).Count == 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    public TestParameters CurrentTestParameters
    {
        get;
        set;
    }

    /// <summary>
    /// bingoPrize is appended last, after every level prize, and the inner-prize relations are
    /// rebuilt from the new list.
    /// </summary>
    protected virtual void UpdatePrizes()
    {
        prizes.Clear();
        foreach (var level in levels)
        {
            prizes.AddRange(level.Prizes);
        }

        prizes.Add(bingoPrize);
        UpdateInnerPrizes();
    }

    /// <summary>
    /// Only levels with a positive Limit get a counter; LevelLimiter.CanGain lets levels without a
    /// counter gain freely.
    /// </summary>
    private void CreateLevelLimiter()
    {
        if (!LevelLimiterEnabled)
        {
            return;
        }

        levelLimiter = new LevelLimiter(LevelLimiterPeriodSize);

        foreach (var level in levels)
        {
            if (level.Limit > 0)
            {
                levelLimiter.AddLevel(level);
            }
        }
    }
    
    /// <summary>
    /// Prize B becomes an inner prize of A when every pattern position of B also appears in A.
    /// Example: A {0,1,2,3,4} and B {0,1,2} make B inner to A. Identical patterns make each inner
    /// to the other, and null patterns take no part. RemoveInnerPrizes then drops B when A is
    /// complete on the same card.
    /// </summary>
    private void UpdateInnerPrizes()
    {
        foreach (var prize in prizes)
        {
            prize.ClearInnerPrizes();

            if (prize.Pattern == null)
            {
                continue;
            }

            var trueList = prize.Pattern.ToList();

            foreach (var other in prizes)
            {
                if (other == prize)
                {
                    continue;
                }

                if (other.Pattern == null)
                {
                    continue;
                }

                var falseList = other.Pattern.ToList();

                var result = falseList.TrueForAll(a => trueList.Contains(a));
                if (!result)
                {
                    continue;
                }

                prize.AddInnerPrize(other);
            }
        }
    }

    /// <summary>
    /// The high cap reads the low cap when it is read, so changing lowMaxRate.Value moves it too.
    /// Example: low 0.8 with offset 0.1 reads 0.9.
    /// </summary>
    private void ConfigureMaxRates()
    {
        staticMaxRate = new MaxRate()
        {
            Value = StatsParameters.MaxRate
        };

        lowMaxRate = new MaxRate();
        highMaxRate = new RelativeMaxRate()
        {
            RelativeTo = lowMaxRate
            , Offset = StatsParameters.HighMaxRateOffset
        };
    }

    /// <summary>
    /// The subscription re-sorts levels whenever a level's Index changes later. Sorting replaces
    /// the list with a new one ordered by Index.
    /// </summary>
    protected void AddLevel(Level level)
    {
        levels.Add(level);

        level.OnIndexUpdate += (b) =>
        {
            UpdateLevelOrder();
        };

        UpdateLevelOrder();
    }

    /// <summary>
    /// The list is re-sorted ascending because UpdateStatisticsGroupLevel stops at the first
    /// threshold that is not below the spent amount.
    /// </summary>
    protected void AddStatisticsBidLevel(int level, int bid)
    {
        statisticsBidLevels.Add(bid);
        statisticsBidLevels.Sort();
    }

    /// <summary>
    /// The order defines the cycle. UpdateLuckMode starts at the first mode and moves one step
    /// forward, wrapping around. Names are saved and matched by CurrentLuckMode.TryToRestore.
    /// </summary>
    public void BuildDefaultLuckModes()
    {
        luckModes.Add(new LuckMode()
        {
            Name = "Bad"
            , GamesAmount = StatsParameters.BadMode.GamesAmount
            , PrizesProbability = StatsParameters.BadMode.PrizesProbability
            , MaxRateChange =  StatsParameters.BadMode.MaxRateChange
        });

        luckModes.Add(new LuckMode()
        {
            Name = "Medium"
            , GamesAmount = StatsParameters.MediumMode.GamesAmount
            , PrizesProbability = StatsParameters.MediumMode.PrizesProbability
            , MaxRateChange = StatsParameters.MediumMode.MaxRateChange
        });

        luckModes.Add(new LuckMode()
        {
            Name = "Neutral"
            , GamesAmount = StatsParameters.NeutralMode.GamesAmount
            , PrizesProbability = StatsParameters.NeutralMode.PrizesProbability
            , MaxRateChange = StatsParameters.NeutralMode.MaxRateChange
        });

        luckModes.Add(new LuckMode()
        {
            Name = "Luck"
            , GamesAmount = StatsParameters.LuckMode.GamesAmount
            , PrizesProbability = StatsParameters.LuckMode.PrizesProbability
            , MaxRateChange = StatsParameters.LuckMode.MaxRateChange
        });

        luckModes.Add(new LuckMode()
        {
            Name = "Moderate"
            , GamesAmount = StatsParameters.ModerateMode.GamesAmount
            , PrizesProbability = StatsParameters.ModerateMode.PrizesProbability
            , MaxRateChange = StatsParameters.ModerateMode.MaxRateChange
        });
    }

    /// <summary>
    /// Returns early when the same maxBid was already built. An unsupported value logs an error and
    /// leaves the list empty with statisticsMaxBidLevel unchanged, so every spent amount then maps
    /// to group 1 and a later call builds again.
    /// </summary>
    public void BuildDefaultBidLevels(int maxBid)
    {
        if (statisticsMaxBidLevel == maxBid)
        {
            return;
        }

        statisticsBidLevels.Clear();

        // Each bid maps to a statistics group. With 10, 20, 40: a spent of 10 gives group 1, 15
        // gives group 2 and 40 gives group 3.
        switch (maxBid)
        {
            case 40:
                AddStatisticsBidLevel(1, 10);
                AddStatisticsBidLevel(2, 20);
                AddStatisticsBidLevel(3, 40);
                break;
            case 80:
                AddStatisticsBidLevel(1, 20);
                AddStatisticsBidLevel(2, 40);
                AddStatisticsBidLevel(3, 80);
                break;
            default:
                Debug.LogError($"BuildBidLevels {maxBid} dont implemented");
                return;
        }

        statisticsMaxBidLevel = maxBid;
    }

    private void UpdateLevelOrder()
    {
        levels = levels.OrderBy(a => a.Index).ToList();
    }

    /// <summary>
    /// Supports 2 to 4 levels; any other amount throws.
    /// </summary>
    protected List<Level> BuildAndAddLevels(int amount)
    {
        switch (amount)
        {
            case 2:
                return AddDefaultTwoLevels();
            case 3:
                return AddDefaultThreeLevels();
            case 4:
                return AddDefaultFourLevels();
            default:
                throw new Exception("Not implemented");
        }
    }

    /// <summary>
    /// Level 1 pays at most one prize per game and has no MaxRate, which makes TryToInsertPrize
    /// skip its rate check. The top level is capped by HighMaxRate. Each routine lists ten games,
    /// and CurrentRoutine plays one entry per game.
    /// </summary>
    private List<Level> AddDefaultTwoLevels()
    {
        var levels = new List<Level>();

        var l1 = new Level()
        {
            Index = 1
            , PrizeLimitSingleGame = 1
        };
        levels.Add(l1);
        AddLevel(l1);

        var l2 = new Level()
        {
            Index = 2
            , MaxRate = HighMaxRate
        };
        levels.Add(l2);
        AddLevel(l2);

        AddRoutine(new Routine().AddLevel(l1).AddLevel(l2).AddLevel(l2).AddLevel(l1).AddLevel(l1).AddLevel(l2).AddLevel(l1).AddLevel(l2).AddLevel(l1).AddLevel(l2));
        AddRoutine(new Routine().AddLevel(l2).AddLevel(l1).AddLevel(l1).AddLevel(l2).AddLevel(l2).AddLevel(l1).AddLevel(l1).AddLevel(l2).AddLevel(l1).AddLevel(l2));
        AddRoutine(new Routine().AddLevel(l1).AddLevel(l2).AddLevel(l1).AddLevel(l2).AddLevel(l1).AddLevel(l2).AddLevel(l1).AddLevel(l2).AddLevel(l2).AddLevel(l1));

        return levels;
    }

    /// <summary>
    /// Same scheme as the two-level set, with the middle level capped by LowMaxRate and the top
    /// level by HighMaxRate.
    /// </summary>
    private List<Level> AddDefaultThreeLevels()
    {
        var levels = new List<Level>();

        var l1 = new Level()
        {
            Index = 1
            , PrizeLimitSingleGame = 1
        };
        levels.Add(l1);
        AddLevel(l1);

        var l2 = new Level()
        {
            Index = 2
            , MaxRate = LowMaxRate
        };
        levels.Add(l2);
        AddLevel(l2);

        var l3 = new Level()
        {
            Index = 3
            , MaxRate = HighMaxRate
        };
        levels.Add(l3);
        AddLevel(l3);

        AddRoutine(new Routine().AddLevel(l3).AddLevel(l2).AddLevel(l1).AddLevel(l2).AddLevel(l3).AddLevel(l2).AddLevel(l1).AddLevel(l3).AddLevel(l1).AddLevel(l3));
        AddRoutine(new Routine().AddLevel(l1).AddLevel(l3).AddLevel(l2).AddLevel(l1).AddLevel(l3).AddLevel(l2).AddLevel(l1).AddLevel(l3).AddLevel(l2).AddLevel(l3));
        AddRoutine(new Routine().AddLevel(l2).AddLevel(l3).AddLevel(l3).AddLevel(l1).AddLevel(l2).AddLevel(l1).AddLevel(l3).AddLevel(l2).AddLevel(l3).AddLevel(l1));

        return levels;
    }

    /// <summary>
    /// Levels 2 and 3 share LowMaxRate and level 4 uses HighMaxRate. In each routine level 4
    /// appears once in ten games.
    /// </summary>
    private List<Level> AddDefaultFourLevels()
    {
        var levels = new List<Level>();

        var l1 = new Level()
        {
            Index = 1
            , PrizeLimitSingleGame = 1
        };
        levels.Add(l1);
        AddLevel(l1);

        var l2 = new Level()
        {
            Index = 2
            , MaxRate = LowMaxRate
        };
        levels.Add(l2);
        AddLevel(l2);

        var l3 = new Level()
        {
            Index = 3
            , MaxRate = LowMaxRate
        };
        levels.Add(l3);
        AddLevel(l3);

        var l4 = new Level()
        {
            Index = 4
            , MaxRate = HighMaxRate
        };
        levels.Add(l4);
        AddLevel(l4);

        AddRoutine(new Routine().AddLevel(l1).AddLevel(l2).AddLevel(l1).AddLevel(l3).AddLevel(l1).AddLevel(l4).AddLevel(l2).AddLevel(l3).AddLevel(l2).AddLevel(l3));
        AddRoutine(new Routine().AddLevel(l3).AddLevel(l1).AddLevel(l3).AddLevel(l2).AddLevel(l1).AddLevel(l2).AddLevel(l3).AddLevel(l4).AddLevel(l1).AddLevel(l2));
        AddRoutine(new Routine().AddLevel(l2).AddLevel(l1).AddLevel(l4).AddLevel(l3).AddLevel(l1).AddLevel(l3).AddLevel(l2).AddLevel(l3).AddLevel(l2).AddLevel(l1));

        return levels;
    }

    /// <summary>
    /// Union of the given patterns in first-seen order. Example: {0,1,2} and {2,3} give {0,1,2,3}.
    /// </summary>
    protected int[] JoinPatterns(params Prize[] prizes)
    {
        var totalPattern = new List<int>();
        foreach (var prize in prizes)
        {
            foreach (var n in prize.Pattern)
            {
                if (!totalPattern.Contains(n))
                {
                    totalPattern.Add(n);
                }
            }
        }
        return totalPattern.ToArray();
    }

    /// <summary>
    /// Returns null when no level has that Index.
    /// </summary>
    protected Level GetLevel(int index)
    {
        return levels.Find(b => b.Index == index);
    }

    protected void AddExtraOpenerPrize(Prize prize)
    {
        extraOpenerPrizes.Add(prize);
    }

    protected void RemoveExtraOpenerPrize(Prize prize)
    {
        extraOpenerPrizes.Remove(prize);
    }

    protected void AddRoutine(Routine routine)
    {
        routines.Add(routine);
    }

    protected void ClearRoutines()
    {
        routines.Clear();
    }

    /// <summary>
    /// Lowers the cap by 0.01 for each full SpentStepReduction spent since the last max-level
    /// prize, then adds the luck mode change. Example: 2500 spent with a step of 1000 gives 0.02,
    /// so MaxRate 0.9 with a change of -0.05 gives 0.83. It reads currentLuckMode, which
    /// StartRaffle sets before calling AddSpent.
    /// </summary>
    private void UpdateLowMaxRate()
    {
        float reduction = 0;
        if (StatisticsGroup.SpentSinceLastMaxLevelPrize >= StatsParameters.SpentStepReduction)
        {
            reduction = Mathf.FloorToInt(StatisticsGroup.SpentSinceLastMaxLevelPrize / StatsParameters.SpentStepReduction) * 0.01f;
        }

        lowMaxRate.Value = StatsParameters.MaxRate - reduction + currentLuckMode.LuckMode.MaxRateChange;
    }

    /// <summary>
    /// Keeps the given list itself rather than a copy, and StartRaffle shuffles it in place.
    /// Example: cards {1,2,3} and {3,4} give gameNumbers {1,2,3,4} and TotalNumbers 4.
    /// </summary>
    public void SetCards(List<List<int>> newCards)
    {
        TotalNumbers = 0;

        cards = newCards;

        gameNumbers.Clear();
        foreach (var card in newCards)
        {
            foreach (var number in card)
            {
                if (!gameNumbers.Contains(number))
                {
                    gameNumbers.Add(number);
                    TotalNumbers++;
                }
            }
        }
    }

    /// <summary>
    /// Builds the start raffle and returns the live raffledNumbers list, which later RaffleExtra
    /// and GetAllRaffledNumbers calls keep changing.
    /// </summary>
    public virtual List<int> StartRaffle(int spent, int bet)
    {
        playing = true;
        inRaffleExtra = false;

        if (CurrentTestParameters.Enabled)
        {
            // Works on a copy, so forced prizes are used up per game while PrizesEnabled keeps the
            // selection.
            CurrentTestParameters.PrizesToRaffle = new List<bool>(CurrentTestParameters.PrizesEnabled);
        }

        if (ScoreManager.Instance)
        {
            ScoreManager.Instance.AddScore(spent);
        }

        // Incremented before the routine and luck-mode checks, so they see this game's index.
        gameCount++;
        // Integer division. Example: spent 30 and bet 10 give 3.
        RewardMultiplier = spent / bet;
        accumulatedRaffled = false;
        raffledNumbers.Clear();

        availableNumbers = new List<int>(gameNumbers);

        // During the start raffle bingo pays the accumulated amount as a fixed sum;
        // InsertNumberInRaffleExtra switches it back to the base reward.
        bingoPrize.Reward = accumulatedReward;
        bingoPrize.FixedReward = true;

        // The group must be chosen before the instant gain values below read from it.
        UpdateStatisticsGroupLevel(spent);

        needToUpdateInstantTotalGain = false;
        gainToDecrease = 0;

        accumulatedRewardBingoDiff = 0;
        instantTotalGain = StatisticsGroup.TotalGain;
        globalInstantTotalGain = statistics.GlobalTotalGain;

        // UpdateLuckMode must run before AddSpent, because AddSpent recomputes the low cap from
        // the current luck mode.
        UpdateLevelLimiter();
        UpdateLuckMode();
        AddSpent(spent);

        // Shuffled so HandlePrizes visits the cards in random order.
        Shuffle(cards);
        HandleRoutine();
        HandlePrizes();
        HandleExtraOpenerPrizes();

        // Fills up to StartNumbersAmount with numbers that complete nothing, shuffles so the draw
        // order does not reveal the placed patterns, then pads with 0 up to TotalNumbers.
        CompleteStartNumbersWithNeutral();
        ShuffleRaffledNumbers();
        CompleteWithZeros();

        if (OnGameStarted != null)
        {
            OnGameStarted();
        }

        Debug.Log("Sorte: " + currentLuckMode.LuckMode.Name + ", Bingo Disponivel: " + BingoAvailable + ", acumulado disponivel: " + AccumulatedAvailable);

        if (BingoAvailable || AccumulatedAvailable)
        {
            Debug.Log("Cuidado com o bingo");
        }

        return raffledNumbers;
    }

    /// <summary>
    /// Records the spent amount before choosing, so the rate checks include this extra ball's cost.
    /// </summary>
    public int RaffleExtra(int spent)
    {
        inRaffleExtra = true;

        if (ScoreManager.Instance)
        {
            ScoreManager.Instance.AddScore(spent);
        }

        AddSpent(spent);

        return InsertNumberInRaffleExtra();
    }

    protected virtual int InsertNumberInRaffleExtra()
    {
        // Restaurar valor do bingo
        bingoPrize.Reward = bingoReward;
        bingoPrize.FixedReward = false;

        // Condição para escolher número aleatório
        if (!BingoAvailable && InstantGainRate >= MaxRateValue)
        {
            return InsertNeutralOrLowerGainNumber();
        }

        // Prizes one number short on some card, with inner prizes of equally near outer prizes
        // removed.
        var almostPrizes = GetAlmostPrizes(1);

        // Tentar ganhar com bingo, quando bingo disponivel
        var bingoInList = almostPrizes.FindAll(a => a.Prize == bingoPrize);
        if (BingoAvailable && bingoInList.Count > 0)
        {
            // The remainder list of a near-complete prize holds exactly one number. Awarding bingo
            // zeroes the balances and advances the max-prize schedule.
            var sellectedNumber = bingoInList[0].Prize.GetRemainderNumbers(bingoInList[0].Card, raffledNumbers)[0];
            InsertNumber(sellectedNumber, FlagChangeTo.True);
            UpdateRaffledPrizes();
            ResetBalances();
            maxPrizeController.Dequeue();
            return sellectedNumber;
        }

        // Remover prêmios proibidos
        almostPrizes.RemoveAll(a => prohibitedPrizes.Contains(a.Prize));

        // Remover prêmios com limite de nivel estourado
        if (levelLimiter != null)
        {
            almostPrizes.RemoveAll(a => !levelLimiter.CanGain(GetLevelOfPrize(a.Prize)));
        }

        // Buscar prêmios caso já não tenha raffledPrizes antigos
        var oldPrizes = GetRaffledPrizes(true);
        // Prizes already complete are excluded, so an attempt counts only prizes it newly
        // completes.
        almostPrizes.RemoveAll(a => oldPrizes.Find(b => b.Prize == a.Prize) != null);

        // Tries candidates in random order. Each one inserts its missing number and is either
        // accepted or undone before the next.
        while (almostPrizes.Count > 0)
        {
            var prize = GetRandom(almostPrizes);
            almostPrizes.Remove(prize);

            var sellectedNumber = prize.Prize.GetRemainderNumbers(prize.Card, raffledNumbers)[0];
            InsertNumber(sellectedNumber, FlagChangeTo.True);

            var newPrizes = GetRaffledPrizes(true);
            // PrizeInCard.Equals matches the same prize on the same card, so this leaves only the
            // prizes completed by the new number.
            newPrizes.RemoveAll(a => oldPrizes.Contains(a));

            var containerPrizeDisabled = levelLimiter != null && newPrizes.Exists(a => !levelLimiter.CanGain(GetLevelOfPrize(a.Prize)));

            var levels = new List<Level>();
            // Starts at 1 and takes the lowest ProbabilityInRaffleExtra among the new prizes.
            // Example: 0.3 means a random value above 0.3 rejects the attempt, about seven times
            // in ten.
            var minMaxRateToCheckProbability = 1f;
            foreach (var item in newPrizes)
            {
                minMaxRateToCheckProbability = Mathf.Min(minMaxRateToCheckProbability, item.Prize.ProbabilityInRaffleExtra);

                var level = GetLevelOfPrize(item.Prize);
                if (level == null || level.MaxRate == null || levels.Contains(level))
                {
                    continue;
                }

                levels.Add(level);
            }

            var probabilityFail = UnityEngine.Random.value > minMaxRateToCheckProbability;

            // Uses the highest cap among the levels of the new prizes that have one, or
            // MaxRateValue when none do. Example: caps 0.85 and 0.95 give 0.95.
            var maxRateValue = levels.Count == 0
                ? MaxRateValue
                : levels.Max(a => a.MaxRate.Value);

            if (InstantGainRate <= maxRateValue && !containerPrizeDisabled && !probabilityFail && !ProhibitedPrizeWasRaffled)
            {
                UpdateRaffledPrizes();
                RegisterPrizeGained(newPrizes);
                return sellectedNumber;
            }

            // Undoing the insert also marks the instant gain dirty, so the next check recalculates
            // it.
            RemoveNumber(sellectedNumber, FlagChangeTo.True);
        }

        // The subclass hook returns -1 to decline, and then a neutral or lowest-gain number is
        // used.
        var n = InsertFallbackNumberInRaffleExtra();

        if (n != -1)
        {
            return n;
        }

        n = InsertNeutralOrLowerGainNumber();

        return n;
    }

    protected virtual int InsertFallbackNumberInRaffleExtra()
    {
        return -1;
    }

    /// <summary>
    /// Counts a prize for the current routine level, both its per-game limit and, when present, the
    /// period limiter.
    /// </summary>
    protected void RegisterPrizeGained()
    {
        if (currentLevel == null)
        {
            return;
        }

        currentLevel.AddPrizeGained();

        if (levelLimiter != null)
        {
            levelLimiter.AddPrizeGained(currentLevel.Level);
        }
    }

    /// <summary>
    /// Only feeds the period limiter, per prize level; the current level's per-game count is left
    /// alone.
    /// </summary>
    protected void RegisterPrizeGained(List<PrizeInCard> prizeList)
    {
        if (levelLimiter == null)
        {
            return;
        }

        foreach (var item in prizeList)
        {
            levelLimiter.AddPrizeGained(GetLevelOfPrize(item.Prize));
        }
    }

    /// <summary>
    /// Returns the first level in Index order that holds the prize, or null, which is the case for
    /// bingoPrize unless a level also holds it.
    /// </summary>
    private Level GetLevelOfPrize(Prize prize)
    {
        foreach (var level in levels)
        {
            if (level.ContainsPrize(prize))
            {
                return level;
            }
        }

        return null;
    }

    /// <summary>
    /// Lists every card and prize pair with exactly remainder numbers still missing.
    /// </summary>
    protected List<PrizeInCard> GetAlmostPrizes(int remainder = 1)
    {
        var listOfPrizes = new List<PrizeInCard>();

        foreach (var card in cards)
        {
            foreach (var prize in prizes)
            {
                if (prize.GetRemainderNumbers(card, raffledNumbers).Count == remainder)
                {
                    listOfPrizes.Add(new PrizeInCard()
                    {
                        Prize = prize
                        , Card = card
                    });
                }
            }
        }

        RemoveInnerPrizes(listOfPrizes);

        return listOfPrizes;
    }

    private void CompleteWithZeros()
    {
        for (var i = raffledNumbers.Count; i < TotalNumbers; i++)
        {
            raffledNumbers.Add(0);
        }
    }

    private void CompleteStartNumbersWithNeutral()
    {
        if (raffledNumbers.Count >= StartNumbersAmount)
        {
            return;
        }

        InsertNeutralNumbers(StartNumbersAmount - raffledNumbers.Count);
    }

    /// <summary>
    /// Bounded by the available count, so the loop cannot ask for more numbers than remain.
    /// </summary>
    private void InsertNeutralNumbers(int amount)
    {
        var maxInsert = Mathf.Min(amount, availableNumbers.Count);

        for (var i = 0; i < maxInsert; i++)
        {
            InsertNeutralOrLowerGainNumber();
        }
    }

    /// <summary>
    /// Prefers a number that completes nothing; if there is none, it takes the one that raises the
    /// gain rate least.
    /// </summary>
    private int InsertNeutralOrLowerGainNumber()
    {
        var number = GetNeutralNumber();

        if (number == -1)
        {
            number = GetLowerGainNumber();
        }

        InsertNumber(number, FlagChangeTo.True);

        return number;
    }

    /// <summary>
    /// Removes numbers that would finish any prize, or finish a prohibited prize, on any card, then
    /// picks at random. Returns -1 when the precious list is at least as long as the available
    /// list.
    /// </summary>
    private int GetNeutralNumber()
    {
        var numberList = new List<int>(availableNumbers);

        var pre = GetPreciousNumbers();
        if (pre.Count >= numberList.Count)
        {
            return -1;
        }

        numberList.RemoveAll(a => pre.Contains(a));

        foreach (var card in cards)
        {
            foreach (var prize in prohibitedPrizes)
            {
                var n = prize.GetRemainderNumbers(card, raffledNumbers);
                if (n.Count == 1 && numberList.Contains(n[0]))
                {
                    numberList.Remove(n[0]);
                }
            }
        }

        return GetRandom(numberList);
    }

    /// <summary>
    /// Tries each available number in turn, reads InstantGainRate, and removes it again; the lowest
    /// rate wins, and ties keep the earlier number. It returns -1 when nothing is available.
    /// </summary>
    private int GetLowerGainNumber()
    {
        var sellectedNumber = -1;
        var sellectedNumberGainRate = float.MaxValue;

        var numberList = new List<int>(availableNumbers);

        foreach (var number in numberList)
        {
            InsertNumber(number, FlagChangeTo.True);

            if (InstantGainRate < sellectedNumberGainRate)
            {
                sellectedNumber = number;
                sellectedNumberGainRate = InstantGainRate;
            }

            RemoveNumber(number, FlagChangeTo.True);
        }

        return sellectedNumber;
    }

    /// <summary>
    /// One entry per card and prize that is one number short; the same number can appear more than
    /// once.
    /// </summary>
    private List<int> GetPreciousNumbers()
    {
        var preciousNumbers = new List<int>();

        foreach (var card in cards)
        {
            foreach (var prize in prizes)
            {
                var number = prize.GetRemainderNumbers(card, raffledNumbers);
                if (number.Count == 1)
                {
                    preciousNumbers.Add(number[0]);
                }
            }
        }

        return preciousNumbers;
    }

    /// <summary>
    /// Each routine has a budget of enabler setups. It is spent when the board already shows an
    /// enabler or one can be inserted.
    /// </summary>
    private void HandleExtraOpenerPrizes()
    {
        if (currentRoutine.ExtrasRemainder == 0)
        {
            return;
        }

        if (HasExtraEnablerPrize || TryToInsertExtraEnablerPrize())
        {
            currentRoutine.ExtrasRemainder--;
        }
    }

    /// <summary>
    /// For a random card and a random opener prize, it inserts all but one of the prize's undrawn
    /// numbers and keeps them if no new prize was completed. Otherwise it undoes them and leaves
    /// out a different number. NotChange leaves the gain flag alone. Example: a single missing
    /// number 17 inserts nothing, so the counts match and it returns true.
    /// </summary>
    private bool TryToInsertExtraEnablerPrize()
    {
        var numberOfRafflePrizes = GetRaffledPrizes();
        var frozenNumbers = new List<int>(raffledNumbers);

        var randomCards = new List<List<int>>(cards);
        while (randomCards.Count > 0)
        {
            var card = GetRandom(randomCards);
            randomCards.Remove(card);

            var randomExtraPrizes = new List<Prize>(extraOpenerPrizes);
            while (randomExtraPrizes.Count > 0)
            {
                var prize = GetRandom(randomExtraPrizes);
                randomExtraPrizes.Remove(prize);

                // check repeated
                var temporaryNumberList = prize.GetNumbers(card);
                temporaryNumberList.RemoveAll(a => frozenNumbers.Contains(a));

                if (temporaryNumberList.Count == 0)
                {
                    randomExtraPrizes.Remove(prize);
                    continue;
                }

                var randomNumbersInPrize = new List<int>(temporaryNumberList);
                while (randomNumbersInPrize.Count > 0)
                {
                    var number = GetRandom(randomNumbersInPrize);
                    temporaryNumberList.Remove(number);

                    foreach (var n in temporaryNumberList)
                    {
                        InsertNumber(n, FlagChangeTo.NotChange);
                    }

                    // Equal counts mean the inserted numbers completed no prize anywhere.
                    if (GetRaffledPrizes().Count == numberOfRafflePrizes.Count)
                    {
                        return true;
                    }

                    foreach (var n in temporaryNumberList)
                    {
                        RemoveNumber(n, FlagChangeTo.NotChange);
                    }

                    temporaryNumberList.Add(number);
                    randomNumbersInPrize.Remove(number);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Enables test mode with only the bingoPrize index set, so the next StartRaffle places bingo
    /// on a random card through RaffleTestPrizes.
    /// </summary>
    public void ForcarBingo()
    {
        var testPrizes = new List<bool>(prizes.Count);
        for (var i = 0; i < prizes.Count; i++)
        {
            testPrizes.Add(prizes[i] == bingoPrize);
        }

        CurrentTestParameters.PrizesEnabled = testPrizes;
        CurrentTestParameters.PrizesToRaffle = new List<bool>(testPrizes);
        CurrentTestParameters.Enabled = true;
    }

    public void PararDeForcarBingo()
    {
        CurrentTestParameters.Enabled = false;
    }

    public bool BingoForcado
    {
        get
        {
            return CurrentTestParameters != null && CurrentTestParameters.Enabled;
        }
    }

    protected List<PrizeInCard> GetRaffledPrizes(bool removeInner = false)
    {
        return GetRaffledPrizes(raffledNumbers, removeInner);
    }

    /// <summary>
    /// Checks every card against every prize using the given number list. With removeInner, prizes
    /// covered by a larger complete prize on the same card are dropped.
    /// </summary>
    protected List<PrizeInCard> GetRaffledPrizes(List<int> list, bool removeInner = false)
    {
        var listOfPrizes = new List<PrizeInCard>();

        foreach (var card in cards)
        {
            foreach (var prize in prizes)
            {
                if (prize.CheckVictory(card, list))
                {
                    listOfPrizes.Add(new PrizeInCard()
                    {
                        Prize = prize
                        , Card = card
                    });
                }
            }
        }

        if (removeInner)
        {
            RemoveInnerPrizes(listOfPrizes);
        }

        return listOfPrizes;
    }

    /// <summary>
    /// Collects, for each listed prize, its inner prizes that are listed for the same card, then
    /// removes them. Example: when line A and the smaller B inside it are both complete on card X,
    /// only A remains.
    /// </summary>
    private void RemoveInnerPrizes(List<PrizeInCard> listOfPrizes)
    {
        var innerPrizes = new List<PrizeInCard>();
        foreach (var prizeInCard in listOfPrizes)
        {
            foreach (var innerPrize in prizeInCard.Prize.InnerPrizes)
            {
                var innerPrizeCard = listOfPrizes.Find(a => a.Prize == innerPrize && a.Card == prizeInCard.Card);
                innerPrizes.Add(innerPrizeCard);
            }
        }

        foreach (var innerPrize in innerPrizes)
        {
            listOfPrizes.Remove(innerPrize);
        }
    }

    /// <summary>
    /// Starts at group 1 and moves up one group for each threshold below spent. Example: thresholds
    /// 10, 20, 40 and spent 15 give group 2.
    /// </summary>
    private void UpdateStatisticsGroupLevel(int spent)
    {
        statisticsGroupLevel = 1;

        foreach (var bidLevel in statisticsBidLevels)
        {
            if (bidLevel >= spent)
            {
                break;
            }
            
            statisticsGroupLevel++;
        }
    }

    private void UpdateLevelLimiter()
    {
        if (levelLimiter == null)
        {
            return;
        }

        levelLimiter.NewGame();
    }

    /// <summary>
    /// The first game starts at the first mode. When a mode runs out, the next one starts and lasts
    /// its GamesAmount games. Its old MaxRateChange is passed as the reduction, so the static cap
    /// swaps the old delta for the new one. Example: -0.05 to +0.03 adds 0.08.
    /// </summary>
    private void UpdateLuckMode()
    {
        var changed = false;
        var modeReduction = 0f;

        if (currentLuckMode == null)
        {
            currentLuckMode = new CurrentLuckMode(luckModes[0], gameCount + luckModes[0].GamesAmount);
            changed = true;
        }
        else if (currentLuckMode.IsFinished(gameCount))
        {
            modeReduction = currentLuckMode.LuckMode.MaxRateChange;

            var index = luckModes.FindIndex(a => a == currentLuckMode.LuckMode);
            var newIndex = (index + 1) % luckModes.Count;
            currentLuckMode = new CurrentLuckMode(luckModes[newIndex], gameCount + luckModes[newIndex].GamesAmount);
            changed = true;
        }

        if (!changed)
        {
            return;
        }

        currentLuckMode.Save();
        ApplyLuckModeChanges(modeReduction);
    }

    /// <summary>
    /// Sets every level's prize probability from the mode. From the constructor the reduction is 0,
    /// so the full change is applied to the freshly built static cap.
    /// </summary>
    private void ApplyLuckModeChanges(float modeReduction = 0)
    {
        for (var i = 0; i < levels.Count; i++)
        {
            levels[i].PrizeProbability = currentLuckMode.LuckMode.PrizesProbability;
        }

        var modeChange = currentLuckMode.LuckMode.MaxRateChange - modeReduction;

        if (modeChange != 0)
        {
            staticMaxRate.Value += modeChange;
        }
    }

    /// <summary>
    /// A zero amount changes nothing. Otherwise the totals are persisted at once and the low cap is
    /// recomputed from the new spent-since-prize figure.
    /// </summary>
    protected virtual void AddSpent(int spent)
    {
        if (spent == 0)
        {
            return;
        }

        StatisticsGroup.TotalSpent += spent;
        statistics.GlobalTotalSpent += spent;

        StatisticsGroup.SpentSinceLastMaxLevelPrize += spent;

        statistics.SaveAll();

        UpdateLowMaxRate();
    }

    /// <summary>
    /// When the accumulated prize was placed, the first ACCUMULATED_NUMBERS_AMOUNT entries and the
    /// rest are shuffled separately, so nothing moves across that boundary. The list needs at least
    /// that many entries, since GetRange throws on a shorter one.
    /// </summary>
    protected virtual void ShuffleRaffledNumbers()
    {
        if (accumulatedRaffled)
        {
            var accumulatedNumbers = raffledNumbers.GetRange(0, ACCUMULATED_NUMBERS_AMOUNT);
            raffledNumbers.RemoveRange(0, ACCUMULATED_NUMBERS_AMOUNT);

            Shuffle(accumulatedNumbers);

            raffledNumbers.InsertRange(0, accumulatedNumbers);

            if (raffledNumbers.Count > ACCUMULATED_NUMBERS_AMOUNT)
            {
                var count = raffledNumbers.Count - ACCUMULATED_NUMBERS_AMOUNT;
                var otherNumbers = raffledNumbers.GetRange(ACCUMULATED_NUMBERS_AMOUNT, count);
                raffledNumbers.RemoveRange(ACCUMULATED_NUMBERS_AMOUNT, count);

                Shuffle(otherNumbers);

                raffledNumbers.InsertRange(ACCUMULATED_NUMBERS_AMOUNT, otherNumbers);
            }
        }
        else
        {
            Shuffle(raffledNumbers);
        }
    }

    /// <summary>
    /// In place: each position is swapped with a random position anywhere in the list.
    /// </summary>
    protected void Shuffle<T>(List<T> list)
    {
        for (var i = 0; i < list.Count; i++)
        {
            var temp = list[i];
            var randomIndex = UnityEngine.Random.Range(0, list.Count);

            list[i] = list[randomIndex];
            list[randomIndex] = temp;
        }
    }

    /// <summary>
    /// Starts a new routine when there is none or the current one has played all its games.
    /// </summary>
    private void HandleRoutine()
    {
        if (currentRoutine == null || currentRoutine.IsFinalized(gameCount))
        {
            NewRoutine();
        }
    }

    /// <summary>
    /// Picks a random routine starting at this game and resets the enabler budget.
    /// </summary>
    private void NewRoutine()
    {
        currentRoutine = new CurrentRoutine()
        {
            Routine = GetRandom(routines)
            , StartGameCount = gameCount
            , ExtrasRemainder = StatsParameters.MinExtrasByRoutine
        };
    }

    /// <summary>
    /// The current level is taken from this game's routine entry. Test mode replaces the normal
    /// per-card selection.
    /// </summary>
    private void HandlePrizes()
    {
        if (currentRoutine != null)
        {
            currentLevel = currentRoutine.GetCurrentLevel(gameCount);
        }

        if (CurrentTestParameters.Enabled)
        {
            RaffleTestPrizes();
            return;
        }

        foreach (var card in cards)
        {
            TryToInsertAnyPrize(card);
        }
    }

    /// <summary>
    /// The flags line up with the prizes indices. Each set flag places that whole prize on a random
    /// card and is cleared, and forced bingo is handled like a placed accumulated prize.
    /// </summary>
    private void RaffleTestPrizes()
    {
        for (var i = 0; i < CurrentTestParameters.PrizesToRaffle.Count; i++)
        {
            if (!CurrentTestParameters.PrizesToRaffle[i])
            {
                continue;
            }

            var card = GetRandom(cards);

            InsertRemainderPrizeNumbers(card, prizes[i], true);
            UpdateRaffledPrizes();

            if (prizes[i] == bingoPrize)
            {
                accumulatedRaffled = true;
                accumulatedRewardBingoDiff = accumulatedReward - bingoReward * RewardMultiplier;
            }

            CurrentTestParameters.PrizesToRaffle[i] = false;
        }
    }

    /// <summary>
    /// The accumulated prize takes precedence; a card gets a level prize only when the accumulated
    /// prize was not placed on it.
    /// </summary>
    protected virtual void TryToInsertAnyPrize(List<int> card)
    {
        if (TryToInsertAccumulated(card))
        {
            return;
        }

        TryToInsertLevelPrizes(card);
    }

    /// <summary>
    /// Places every bingo number on the card, records the payout difference, zeroes the balances
    /// and advances the max-prize schedule.
    /// </summary>
    protected bool TryToInsertAccumulated(List<int> card)
    {
        if (AccumulatedAvailable)
        {
            InsertRemainderPrizeNumbers(card, bingoPrize, true);
            accumulatedRewardBingoDiff = accumulatedReward - bingoReward * RewardMultiplier;
            accumulatedRaffled = true;

            ResetBalances();
            
            maxPrizeController.Dequeue();

            UpdateRaffledPrizes();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Relies on currentLevel being set, which HandlePrizes does from a routine that HandleRoutine
    /// has just ensured is unfinished. The level's own roll may pick no prize.
    /// </summary>
    protected virtual void TryToInsertLevelPrizes(List<int> card)
    {
        var prize = currentLevel.SelectPrizeToGain();

        if (prize == null)
        {
            return;
        }

        TryToInsertPrize(prize, card);
    }

    /// <summary>
    /// Inserts the prize's missing numbers and rejects the result if the rate exceeds the level
    /// cap, the list grows past StartNumbersAmount, or a prohibited prize completed. On rejection
    /// only the numbers it inserted are removed. Example: 27 drawn, StartNumbersAmount 30 and 5 new
    /// numbers give 32, which is rejected.
    /// </summary>
    protected bool TryToInsertPrize(Prize prize, List<int> card)
    {
        if (levelLimiter != null && !levelLimiter.CanGain(GetLevelOfPrize(prize)))
        {
            return false;
        }

        var insertedNumbers = InsertRemainderPrizeNumbers(card, prize, false);

        var maxRateDisabled = currentLevel.Level.MaxRate != null && InstantGainRate > currentLevel.Level.MaxRate.Value;
        var raffledNumbersWithPreRaffle = raffledNumbers.Count > StartNumbersAmount;

        if (maxRateDisabled || raffledNumbersWithPreRaffle || ProhibitedPrizeWasRaffled)
        {
            var removedNumbers = new List<int>();

            foreach (var n in insertedNumbers)
            {
                if (RemoveNumber(n, FlagChangeTo.True))
                {
                    removedNumbers.Add(n);
                }
            }

            return false;
        }

        UpdateRaffledPrizes();
        RegisterPrizeGained();

        return true;
    }

    /// <summary>
    /// Returns only the numbers this call added, so callers can roll back without touching numbers
    /// that were already drawn.
    /// </summary>
    protected List<int> InsertRemainderPrizeNumbers(List<int> card, Prize prize, bool registerGain = true)
    {
        var insertedNumbers = new List<int>();

        var numbers = prize.GetNumbers(card);
        foreach (var n in numbers)
        {
            if (InsertNumber(n, FlagChangeTo.True))
            {
                insertedNumbers.Add(n);
            }
        }

        if (registerGain)
        {
            RegisterPrizeGained();
        }

        return insertedNumbers;
    }

    /// <summary>
    /// Fails for a number not available or already drawn, and appends on success. FlagChangeTo.True
    /// marks the gain dirty, False clears the flag, and NotChange leaves it as it was.
    /// </summary>
    protected bool InsertNumber(int number, FlagChangeTo flagChange = FlagChangeTo.True)
    {
        if (!availableNumbers.Contains(number))
        {
            return false;
        }

        if (raffledNumbers.Contains(number))
        {
            return false;
        }

        availableNumbers.Remove(number);
        raffledNumbers.Add(number);

        if (flagChange != FlagChangeTo.NotChange)
        {
            needToUpdateInstantTotalGain = flagChange == FlagChangeTo.True;
        }

        return true;
    }

    /// <summary>
    /// The mirror of InsertNumber; the number goes back to the end of availableNumbers.
    /// </summary>
    protected bool RemoveNumber(int number, FlagChangeTo flagChange = FlagChangeTo.True)
    {
        if (!raffledNumbers.Contains(number))
        {
            return false;
        }

        raffledNumbers.Remove(number);
        availableNumbers.Add(number);

        if (flagChange != FlagChangeTo.NotChange)
        {
            needToUpdateInstantTotalGain = flagChange == FlagChangeTo.True;
        }

        return true;
    }

    /// <summary>
    /// Strips the zero padding and appends random remaining numbers up to TotalNumbers. NotChange
    /// keeps these filler numbers from triggering a gain recalculation.
    /// </summary>
    public List<int> GetAllRaffledNumbers()
    {
        raffledNumbers.RemoveAll(a => a == 0);
        InsertRandomNumbers(TotalNumbers - raffledNumbers.Count);
        return raffledNumbers;
    }

    private void InsertRandomNumbers(int amount)
    {
        var maxInsert = Mathf.Min(amount, availableNumbers.Count);

        for (var i = 0; i < maxInsert; i++)
        {
            InsertRandomNumber();
        }
    }

    private void InsertRandomNumber()
    {
        var randomNumber = GetRandom(availableNumbers);
        InsertNumber(randomNumber, FlagChangeTo.NotChange);
    }

    /// <summary>
    /// Example: a payout of 300, gainToDecrease 0, group gain 5000 and global gain 12000 give 5300
    /// and 12300.
    /// </summary>
    private void UpdateInstantTotalGain()
    {
        if (!needToUpdateInstantTotalGain)
        {
            return;
        }

        instantTotalGain = globalInstantTotalGain = CalculateTotalGain() - gainToDecrease;

        instantTotalGain += StatisticsGroup.TotalGain;
        globalInstantTotalGain += statistics.GlobalTotalGain;

        needToUpdateInstantTotalGain = false;
    }

    /// <summary>
    /// Also refreshes RaffledPrizes, which UpdateRaffledPrizes then sends to listeners. Non-fixed
    /// rewards are scaled by RewardMultiplier.
    /// </summary>
    public int CalculateTotalGain()
    {
        RaffledPrizes = GetRaffledPrizes(true);

        var totalGain = 0;

        foreach (var item in RaffledPrizes)
        {
            totalGain += item.Prize.GetCurrentReward(RewardMultiplier);
        }

        if (inRaffleExtra)
        {
            totalGain += accumulatedRewardBingoDiff;
        }

        return totalGain;
    }

    /// <summary>
    /// Recalculates if needed before notifying, so listeners get the current RaffledPrizes.
    /// </summary>
    protected void UpdateRaffledPrizes()
    {
        UpdateInstantTotalGain();

        if (OnRaffledPrizesUpdate != null)
        {
            OnRaffledPrizesUpdate(RaffledPrizes);
        }
    }

    /// <summary>
    /// Zeroes the persisted spent and gain totals and the current group's spent-since-prize
    /// counter. It records the payout already on the board so later figures start from zero.
    /// </summary>
    private void ResetBalances()
    {
        gainToDecrease = CalculateTotalGain();
        instantTotalGain = globalInstantTotalGain = 0;
        StatisticsGroup.SpentSinceLastMaxLevelPrize = 0;

        statistics.ResetBalances();
        statistics.SaveAll();
    }

    public void FinishGame()
    {
        FinishGame(0);
    }

    /// <summary>
    /// Ignored unless a StartRaffle is open. The gain is the amount the caller reports, and
    /// FinishGame() reports 0.
    /// </summary>
    public void FinishGame(int gain)
    {
        if (!playing)
        {
            return;
        }

        playing = false;

        FinalizeGame(gain);

        if (OnGameFinished != null)
        {
            OnGameFinished(gain);
        }
    }

    /// <summary>
    /// Books the reported gain minus gainToDecrease, so the prize that reset the balances is
    /// excluded. Example: 5300 minus 5000 books 300. A negative gain skips booking but still saves.
    /// </summary>
    protected virtual void FinalizeGame(int gain)
    {
        PlayerPrefs.SetInt(PF_GAME_COUNT, gameCount);

        if (StatisticsGroup != null && gain >= 0)
        {
            StatisticsGroup.TotalGain += gain - gainToDecrease;
            statistics.GlobalTotalGain += gain - gainToDecrease;

            instantTotalGain = StatisticsGroup.TotalGain;
            globalInstantTotalGain = statistics.GlobalTotalGain;

            RaffledPrizes.Clear();
            needToUpdateInstantTotalGain = false;
        }

        statistics.SaveAll();
    }

    /// <summary>
    /// Divides the stored value by 100. Example: 85 gives 0.85.
    /// </summary>
    private float GetFloatPlayerPrefs(string id, float defaultValue)
    {
        return PlayerPrefs.GetFloat(id, defaultValue) / 100;
    }

    /// <summary>
    /// Reads the key as a float and truncates it to an int.
    /// </summary>
    private int GetIntPlayerPrefs(string id, int defaultValue)
    {
        var result = PlayerPrefs.GetFloat(id, defaultValue);
        return (int)result;
    }

    /// <summary>
    /// Needs a non-empty list: Random.Range(0, 0) returns 0, and indexing an empty list throws.
    /// </summary>
    protected static T GetRandom<T>(List<T> list)
    {
        var index = UnityEngine.Random.Range(0, list.Count);
        return list[index];
    }

    /// <summary>
    /// Adds minus to total before dividing. Example: 700, 1000 and 100 give 0.8.
    /// </summary>
    protected static float PredictGainRate(int total, int spent, int minus)
    {
        return PredictGainRate(total + minus, spent);
    }

    protected static float PredictGainRate(int total, int spent)
    {
        return (float)total / spent;
    }

    public enum FlagChangeTo
    {
        NotChange
        , True
        , False
    }

    /// <summary>
    /// Pattern holds card positions, not numbers, so the same prize maps to different numbers on
    /// each card. Reward is scaled by the multiplier unless FixedReward is set.
    /// </summary>
    [DoNotObfuscateClass]
    public class Prize
    {
        private List<Prize> innerPrizes;

        public Prize()
        {
            innerPrizes = new List<Prize>();

            Tag = string.Empty;
            ProbabilityInRaffleExtra = 1f;
            Active = true;
        }

        public string Name { get; set; }
        public bool Active { get; set; }
        public string Tag { get; set; }
        public int[] Pattern { get; set; }
        public int Reward { get; set; }
        public bool FixedReward { private get; set; }
        public int Weight { get; set; }
        public float ProbabilityInRaffleExtra { get; set; }
        /// <summary>
        /// Returns a copy, so callers cannot change the stored relations.
        /// </summary>
        public List<Prize> InnerPrizes
        {
            get
            {
                return new List<Prize>(innerPrizes);
            }
        }

        /// <summary>
        /// Example: Reward 100 with multiplier 3 pays 300, or 100 when FixedReward is set.
        /// </summary>
        public int GetCurrentReward(int multiplier)
        {
            if (FixedReward)
            {
                return Reward;
            }

            return Reward * multiplier;
        }

        public void AddInnerPrize(Prize prize)
        {
            innerPrizes.Add(prize);
        }

        public void ClearInnerPrizes()
        {
            innerPrizes.Clear();
        }

        /// <summary>
        /// Maps each pattern position to the card's number; a null Pattern gives an empty list.
        /// </summary>
        public List<int> GetNumbers(List<int> card)
        {
            var list = new List<int>();

            if (Pattern == null)
            {
                return list;
            }

            foreach (var index in Pattern)
            {
                list.Add(card[index]);
            }

            return list;
        }

        /// <summary>
        /// True when every number of the pattern on this card is in the list, so a prize that
        /// yields no numbers reports victory on every card.
        /// </summary>
        public bool CheckVictory(List<int> card, List<int> list)
        {
            var n = GetNumbers(card);
            foreach (var number in n)
            {
                if (!list.Contains(number))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The pattern numbers on this card that are not yet in the list, in pattern order.
        /// </summary>
        public List<int> GetRemainderNumbers(List<int> card, List<int> list)
        {
            var remainders = new List<int>();
            var n = GetNumbers(card);

            foreach (var number in n)
            {
                if (!list.Contains(number))
                {
                    remainders.Add(number);
                }
            }

            return remainders;
        }
    }

    /// <summary>
    /// Equality needs the same prize reference and the same card list reference, which
    /// List.Contains and Remove rely on.
    /// </summary>
    [DoNotObfuscateClass]
    public class PrizeInCard
    {
        public PrizeInCard()
        {

        }

        public Prize Prize { get; set; }
        public List<int> Card { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var other = obj as PrizeInCard;
            return other != null && Prize == other.Prize && Card == other.Card;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Limit is the share of a LevelLimiter period in which this level may pay, and
    /// PrizeLimitSingleGame defaults to int.MaxValue.
    /// </summary>
    [DoNotObfuscateClass]
    public class Level
    {
        private List<Prize> prizes;

        private int index;
        public event Action<int> OnIndexUpdate;

        public Level()
        {
            prizes = new List<Prize>();

            PrizeLimitSingleGame = int.MaxValue;
        }

        /// <summary>
        /// Raises OnIndexUpdate only when the value actually changes.
        /// </summary>
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                if (index == value)
                {
                    return;
                }
                
                index = value;
                
                if (OnIndexUpdate != null)
                {
                    OnIndexUpdate(index);
                }
            }
        }

        public float Limit { get; set; }
        public float PrizeProbability { get; set; }
        public int PrizeLimitSingleGame { get; set; }
        public MaxRate MaxRate { get; set; }
        public bool UseWeights { get; set; }

        /// <summary>
        /// Returns a copy, so adding to it does not change the level.
        /// </summary>
        public List<Prize> Prizes
        {
            get
            {
                return new List<Prize>(prizes);
            }
        }

        public void AddPrize(Prize prize)
        {
            prizes.Add(prize);
        }

        public void RemovePrize(Prize prize)
        {
            prizes.Remove(prize);
        }

        public bool ContainsPrize(Prize prize)
        {
            return prizes.Find(a => prize == a) != null;
        }

        public Prize GetPrizeByName(string name)
        {
            foreach (var prize in prizes)
            {
                if (prize.Name.Equals(name))
                {
                    return prize;
                }
            }

            return null;
        }

        public List<Prize> GetPrizesByTag(string tag)
        {
            var list = new List<Prize>();

            foreach (var prize in prizes)
            {
                if (prize.Tag.Equals(tag))
                {
                    list.Add(prize);
                }
            }

            return list;
        }

        /// <summary>
        /// A new CurrentLevel per game, so its per-game prize count starts at zero.
        /// </summary>
        public virtual CurrentLevel CreateCurrentLevel()
        {
            return new CurrentLevel()
            {
                Level = this
            };
        }
    }

    [DoNotObfuscateClass]
    public class CurrentLevel
    {
        private int prizesGainedInSingleGame;

        public CurrentLevel()
        {

        }

        public Level Level { get; set; }

        public virtual Prize SelectPrizeToGain()
        {
            var canGain = CanGainPrize();
            return canGain ? GetNextPrizeToGain() : null;
        }

        /// <summary>
        /// Example: PrizeProbability 0.4 passes about four times in ten, and only while fewer
        /// prizes than PrizeLimitSingleGame were gained this game.
        /// </summary>
        protected virtual bool CanGainPrize()
        {
            return UnityEngine.Random.value < Level.PrizeProbability && prizesGainedInSingleGame < Level.PrizeLimitSingleGame;
        }

        /// <summary>
        /// An inactive pick yields no prize for this card, without another draw.
        /// </summary>
        protected virtual Prize GetNextPrizeToGain()
        {
            var result = Level.UseWeights ? GetPrizeUsingWeights() : GetRandom(Level.Prizes);
            return result.Active ? result : null;
        }

        /// <summary>
        /// Cumulative weights. Example: weights 5, 3 and 2 with a draw of 6 pass 5, then reach 8
        /// and return the second prize. With a total weight of 0 no prize matches and it throws.
        /// </summary>
        private Prize GetPrizeUsingWeights()
        {
            var totalWeight = 0;
            foreach (var prize in Level.Prizes)
            {
                totalWeight += prize.Weight;
            }

            var randomNumber = UnityEngine.Random.Range(0, totalWeight);

            var currentWeight = 0;
            foreach (var prize in Level.Prizes)
            {
                currentWeight += prize.Weight;

                if (randomNumber < currentWeight)
                {
                    return prize;
                }
            }

            throw new Exception("GetPrizeUsingWeights Error");
        }

        public virtual void AddPrizeGained()
        {
            prizesGainedInSingleGame++;
        }
    }

    /// <summary>
    /// Counts the games in which each limited level paid, within periods of periodSize games.
    /// Example: Limit 0.2 and a period of 10 allow 2 games.
    /// </summary>
    [DoNotObfuscateClass]
    public class LevelLimiter
    {
        private int periodCount;
        private int periodSize;
        private List<LevelCounter> levelCounters;

        public LevelLimiter(int size)
        {
            periodSize = size;
            levelCounters = new List<LevelCounter>();
        }

        public void AddLevel(Level level)
        {
            levelCounters.Add(new LevelCounter(level, periodSize));
        }

        /// <summary>
        /// Clears each counter's per-game flag and resets all counts after periodSize games.
        /// </summary>
        public void NewGame()
        {
            levelCounters.ForEach(a => a.NewGame());

            periodCount++;

            if (periodCount >= periodSize)
            {
                levelCounters.ForEach(a => a.Reset());
                periodCount = 0;
            }
        }

        public void AddPrizeGained(Level level)
        {
            var counter = levelCounters.Find(a => a.Level == level);

            if (counter == null)
            {
                return;
            }

            counter.AddPrizeGained();
        }

        /// <summary>
        /// A level without a counter, including null, may always gain.
        /// </summary>
        public bool CanGain(Level level)
        {
            var counter = levelCounters.Find(a => a.Level == level);

            return counter == null || counter.CanGain;
        }

        [DoNotObfuscateClass]
        public class LevelCounter
        {
            private bool gainedInThisGame;

            public int count;
            public int countLimit;

            public LevelCounter(Level level, int periodSize)
            {
                Level = level;
                countLimit = Mathf.RoundToInt(level.Limit * periodSize);
            }

            public Level Level
            {
                get;
                private set;
            }

            public bool CanGain
            {
                get
                {
                    return count < countLimit;
                }
            }

            public void NewGame()
            {
                gainedInThisGame = false;
            }

            public void Reset()
            {
                count = 0;
            }

            /// <summary>
            /// Counts at most once per game, however many prizes the level pays in it.
            /// </summary>
            public void AddPrizeGained()
            {
                if (gainedInThisGame)
                {
                    return;
                }
                    
                count++;
                gainedInThisGame = true;
            }
        }
    }

    /// <summary>
    /// The level for each game of a routine, in play order; AddLevel returns the routine so calls
    /// can be chained.
    /// </summary>
    [DoNotObfuscateClass]
    public class Routine
    {
        private List<Level> levels;

        public Routine()
        {
            levels = new List<Level>();
        }

        public int Size
        {
            get
            {
                return levels.Count;
            }
        }

        public Level this[int index]
        {
            get
            {
                return levels[index];
            }
        }

        public Routine AddLevel(Level level)
        {
            levels.Add(level);
            return this;
        }
    }

    [DoNotObfuscateClass]
    public class CurrentRoutine
    {
        public CurrentRoutine()
        {

        }

        public Routine Routine { get; set; }
        public int StartGameCount { get; set; }
        public int ExtrasRemainder { get; set; }

        /// <summary>
        /// Example: start 20, size 10 and game 23 use entry 3; game 30 is finished and yields null.
        /// </summary>
        public CurrentLevel GetCurrentLevel(int gameCount)
        {
            if (IsFinalized(gameCount))
            {
                return null;
            }

            var levelIndex = gameCount - StartGameCount;
            return CreateCurrentLevel(levelIndex);
        }

        public virtual bool IsFinalized(int gameCount)
        {
            return gameCount >= StartGameCount + Routine.Size;
        }

        protected virtual CurrentLevel CreateCurrentLevel(int levelIndex)
        {
            var level = Routine[levelIndex];
            return level.CreateCurrentLevel();
        }
    }

    [DoNotObfuscateClass]
    public class MaxRate
    {
        public MaxRate()
        {

        }

        public virtual float Value
        {
            get; 
            set;
        }
    }

    [DoNotObfuscateClass]
    public class RelativeMaxRate : MaxRate
    {
        public RelativeMaxRate()
        {

        }
        
        public MaxRate RelativeTo
        {
            get;
            set;
        }

        public float Offset
        {
            get;
            set;
        }

        /// <summary>
        /// Computed from RelativeTo each time it is read.
        /// </summary>
        public override float Value
        {
            get
            {
                return RelativeTo.Value + Offset;
            }
        }
    }

    /// <summary>
    /// Three groups keyed 1 to 3 plus global totals, all persisted in PlayerPrefs. The indexer
    /// returns null for other keys.
    /// </summary>
    [DoNotObfuscateClass]
    public class Statistics
    {
        private const string PF_GLOBAL_TOTAL_SPENT = "Bingo-GlobalTotalSpentv8";
        private const string PF_GLOBAL_TOTAL_GAIN = "Bingo-GlobalTotalGainv8";

        private Dictionary<int, Group> levels;

        public Statistics()
        {
            levels = new Dictionary<int, Group>()
            {
                { 1, new Group(1) }
                , { 2, new Group(2) }
                , { 3, new Group(3) }
            };
        }

        public Group this[int index]
        {
            get
            {
                Group g;

                if (levels.TryGetValue(index, out g))
                {
                    return g;
                }

                return null;
            }
        }

        public int GlobalTotalSpent
        {
            get;
            set;
        }

        public int GlobalTotalGain
        {
            get;
            set;
        }

        public void LoadAll()
        {
            GlobalTotalSpent = PlayerPrefs.GetInt(PF_GLOBAL_TOTAL_SPENT, 0);
            GlobalTotalGain = PlayerPrefs.GetInt(PF_GLOBAL_TOTAL_GAIN, 0);

            foreach (var pair in levels)
            {
                pair.Value.Load();
            }
        }

        /// <summary>
        /// Writes every value and flushes with PlayerPrefs.Save.
        /// </summary>
        public void SaveAll()
        {
            PlayerPrefs.SetInt(PF_GLOBAL_TOTAL_SPENT, GlobalTotalSpent);
            PlayerPrefs.SetInt(PF_GLOBAL_TOTAL_GAIN, GlobalTotalGain);

            foreach (var pair in levels)
            {
                pair.Value.Save();
            }

            PlayerPrefs.Save();
        }

        /// <summary>
        /// Only in memory: callers must SaveAll. SpentSinceLastMaxLevelPrize is not touched here.
        /// </summary>
        public void ResetBalances()
        {
            foreach (var pair in levels)
            {
                pair.Value.TotalGain = 0;
                pair.Value.TotalSpent = 0;
            }

            GlobalTotalGain = 0;
            GlobalTotalSpent = 0;
        }

        /// <summary>
        /// Keys include the group index, so each group persists separately. Load takes
        /// MinBalanceForBingo from StatsParameters for groups 1 to 3, and other indices keep 0.
        /// </summary>
        [DoNotObfuscateClass]
        public class Group
        {
            private readonly string PF_TOTAL_SPENT;
            private readonly string PF_TOTAL_GAIN;
            private readonly string PF_SPENT_SINCE_LAST_MAX_LEVEL_PRIZE;

            int level;

            public Group(int index)
            {
                level = index;

                PF_TOTAL_SPENT = "Bingo-TotalSpent-" + index +  "v8";
                PF_TOTAL_GAIN = "Bingo-TotalGain-" + index + "v8";
                PF_SPENT_SINCE_LAST_MAX_LEVEL_PRIZE = "Bingo-SpentSinceLastMaxLevelPrize-" + index +  "v8";
            }

            public int TotalSpent { get; set; }
            public int TotalGain { get; set; }
            public int SpentSinceLastMaxLevelPrize { get; set; }
            public int MinBalanceForBingo { get; set; }
            
            public void Load()
            {
                TotalSpent = PlayerPrefs.GetInt(PF_TOTAL_SPENT, 0);
                TotalGain = PlayerPrefs.GetInt(PF_TOTAL_GAIN, 0);
                SpentSinceLastMaxLevelPrize = PlayerPrefs.GetInt(PF_SPENT_SINCE_LAST_MAX_LEVEL_PRIZE, 0);
                
                switch (level)
                {
                    case 1:
                        MinBalanceForBingo = StatsParameters.MinBalanceForBingoG1;
                        break;
                    case 2:
                        MinBalanceForBingo = StatsParameters.MinBalanceForBingoG2;
                        break;
                    case 3:
                        MinBalanceForBingo = StatsParameters.MinBalanceForBingoG3;
                        break;
                }
            }

            public void Save()
            {
                PlayerPrefs.SetInt(PF_TOTAL_SPENT, TotalSpent);
                PlayerPrefs.SetInt(PF_TOTAL_GAIN, TotalGain);
                PlayerPrefs.SetInt(PF_SPENT_SINCE_LAST_MAX_LEVEL_PRIZE, SpentSinceLastMaxLevelPrize);
            }
        }
    }

    [DoNotObfuscateClass]
    public class LuckMode
    {
        public LuckMode()
        {

        }
        
        public string Name { get; set; }
        public int GamesAmount { get; set; }
        public float PrizesProbability { get; set; }
        public float MaxRateChange { get; set; }
    }

    /// <summary>
    /// LastGame is the game count at which the mode ends. Example: started at game 10 with
    /// GamesAmount 5, it finishes at 15.
    /// </summary>
    [DoNotObfuscateClass]
    public class CurrentLuckMode
    {
        private const string PF_LUCK_MODE = "Bingo-LuckMode";
        private const string PF_LAST_GAME = "Bingo-CurrentLuckMode-LastGame";

        public CurrentLuckMode(LuckMode luckMode, int lastGame)
        {
            LuckMode = luckMode;
            LastGame = lastGame;
        }

        public LuckMode LuckMode
        {
            get;
            private set;
        }

        public int LastGame
        {
            get;
            private set;
        }

        public bool IsFinished(int gameCount)
        {
            return gameCount >= LastGame;
        }

        /// <summary>
        /// Matches the saved mode by Name and restores its end game.
        /// </summary>
        public static CurrentLuckMode TryToRestore(List<LuckMode> luckModes)
        {
            if (!PlayerPrefs.HasKey(PF_LUCK_MODE))
            {
                return null;
            }
            
            var luckMode = luckModes.Find(a => a.Name.Equals(PlayerPrefs.GetString(PF_LUCK_MODE)));
            var lastGame = PlayerPrefs.GetInt(PF_LAST_GAME);
            return new CurrentLuckMode(luckMode, lastGame);
        }

        public void Save()
        {
            PlayerPrefs.SetString(PF_LUCK_MODE, LuckMode.Name);
            PlayerPrefs.SetInt(PF_LAST_GAME, LastGame);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// A persisted schedule of big-prize slots. The front entry allows the accumulated prize when
    /// true and bingo when false, and Dequeue advances it after one is awarded.
    /// </summary>
    [DoNotObfuscateClass]
    public class MaxPrizeController
    {
        private const string PF_PRIZE_STACK = "Bingo-MaxPrizeController-PrizeStack";
        
        private List<bool> prizeStack;
        
        public MaxPrizeController()
        {
            prizeStack = new List<bool>();
            
            if (PlayerPrefs.HasKey(PF_PRIZE_STACK))
            {
                Load();
            }
            else
            {
                Raffle();
            }
        }
        
        public bool BingoAvailable
        {
            get
            {
                return prizeStack.Count > 0 && !prizeStack[0];
            }
        }
        
        public bool AccumulatedAvailable
        {
            get
            {
                return prizeStack.Count > 0 && prizeStack[0];
            }
        }
        
        /// <summary>
        /// Marks one slot for the accumulated prize, at a random index from 60 percent of
        /// MaxPrizesRange up to, but not including, MaxPrizesRange. Example: a range of 10 puts it
        /// at index 6 to 9, after at least six bingo slots.
        /// </summary>
        private void Raffle()
        {
            prizeStack.Clear();

            var min = (int)(StatsParameters.MaxPrizesRange * 0.6f);
            var max = StatsParameters.MaxPrizesRange;

            var randomBingoIndex = UnityEngine.Random.Range(min, max);

            for (var i = 0; i < StatsParameters.MaxPrizesRange; i++)
            {
                prizeStack.Add(i == randomBingoIndex);
            }
            
            Save();
        }

        /// <summary>
        /// Parses the dash-separated values written by Save, skipping empty pieces.
        /// </summary>
        private void Load()
        {
            var savedStack = PlayerPrefs.GetString(PF_PRIZE_STACK);
            var items = savedStack.Split('-');

            foreach (var item in items)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                
                prizeStack.Add(bool.Parse(item));
            }
        }
        
        /// <summary>
        /// bool.ToString writes True or False, which bool.Parse reads back in Load.
        /// </summary>
        private void Save()
        {
            var data = string.Empty;

            for (var i = 0; i < prizeStack.Count; i++)
            {
                data += prizeStack[i];

                if (i < prizeStack.Count - 1)
                {
                    data += "-";
                }
            }
            
            PlayerPrefs.SetString(PF_PRIZE_STACK, data);
            PlayerPrefs.Save();
        }
        
        /// <summary>
        /// Refills the schedule with a new draw once it is empty; otherwise it saves the shortened
        /// stack.
        /// </summary>
        public void Dequeue()
        {
            if (prizeStack.Count > 0)
            {
                prizeStack.RemoveAt(0);
            }

            if (prizeStack.Count == 0)
            {
                Raffle();
            }
            else
            {
                Save();
            }
        }
    }

    /// <summary>
    /// PrizesEnabled keeps the forced selection across games; PrizesToRaffle is copied from it at
    /// each StartRaffle and cleared as prizes are placed.
    /// </summary>
    [DoNotObfuscateClass]
    public class TestParameters
    {
        public TestParameters()
        {
            
        }
        
        public bool Enabled
        {
            get;
            set;
        }
        
        public List<bool> PrizesEnabled
        {
            get;
            set;
        }
        
        public List<bool> PrizesToRaffle
        {
            get;
            set;
        }
    }
}
