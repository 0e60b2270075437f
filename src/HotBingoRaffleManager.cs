/*
 * Specializes the base raffle with an extra low-rate third level, on whose turn one of three
 * first-level line prizes may be drawn under a random reward multiplier. Configure builds the
 * levels, the routines and the list of eligible prizes, and StartRaffle clears the once-per-raffle
 * flag. On level 3, TryToInsertAnyPrize goes to the multiplier attempt, which rolls back its
 * numbers and multiplier when the gain rate or a prohibited prize rules it out.
 * ShuffleRaffledNumbers leaves everything after the first 18 numbers in place on level 3. On other
 * levels it swaps eligible line prizes out of that leading block.
 */
using System.Collections.Generic;
using UnityEngine;

public class HotBingoRaffleManager : Turbo90RaffleManager
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private HotPiaoPrize _currentHotPiaoPrize;
    /// <summary>
    /// Count of leading raffledNumbers entries treated as the reserved block; ShuffleRaffledNumbers
    /// also reads the 12 entries after it as the middle line.
    /// </summary>
    private const int _itemsMoreOrLessToMiddle = 18;

    private Level _firsLevel;
    private Level _secondLevel;
    private Level _lastLevel;
    /// <summary>
    /// The three first-level line prizes: only these can carry a multiplier, and they are the ones
    /// moved apart in ShuffleRaffledNumbers.
    /// </summary>
    private List<Prize> _allowedPrizesToGainRewardsMultiplier;
    /// <summary>
    /// Limits the multiplier attempt to once per raffle; StartRaffle resets it.
    /// </summary>
    private bool _alreadyTriedToChangeReward;
    public HotPiaoPrize CurrentHotPiaoPrize
    {
        get { return _currentHotPiaoPrize; }
        private set { _currentHotPiaoPrize = value; }
    }

    protected override void Configure()
    {
        base.Configure();
        StartNumbersAmount = 33;
        BuildDefaultBidLevels(80);

        // Levels must exist before the routines reference them and before the prize list is read
        // from _firsLevel.
        ConfigurateLevels();
        ConfigurateRoutines();

        _allowedPrizesToGainRewardsMultiplier = new List<Prize>
        {
            _firsLevel.GetPrizeByName(LINHA_TOPO),
            _firsLevel.GetPrizeByName(LINHA_MEIO),
            _firsLevel.GetPrizeByName(LINHA_BAIXO)
        };
    }

    private void ConfigurateLevels()
    {
        _firsLevel = GetLevel(1);
        _secondLevel = GetLevel(2);
        // The third level is built here rather than fetched and is capped at LowMaxRate; it is the
        // level singled out by the Index 3 checks.
        _lastLevel = new Level { Index = 3, MaxRate = LowMaxRate };
        
        AddLevel(_lastLevel);
    }

    private void ConfigurateRoutines()
    {
        // We lead the raffle on how many times the first and last levels will be used.
        // This way, we won't have much repeated patterns on each card.
        ClearRoutines();
        // Each routine lists ten turns: four of the first level, three of the second and three of
        // the last, in different orders.
        AddRoutine(new Routine().AddLevel(_firsLevel).AddLevel(_secondLevel).AddLevel(_lastLevel).AddLevel(_secondLevel).AddLevel(_firsLevel).AddLevel(_secondLevel).
            AddLevel(_firsLevel).AddLevel(_lastLevel).AddLevel(_firsLevel).AddLevel(_lastLevel));
        AddRoutine(new Routine().AddLevel(_firsLevel).AddLevel(_lastLevel).AddLevel(_secondLevel).AddLevel(_firsLevel).AddLevel(_lastLevel).AddLevel(_secondLevel).
            AddLevel(_firsLevel).AddLevel(_lastLevel).AddLevel(_secondLevel).AddLevel(_firsLevel));
        AddRoutine(new Routine().AddLevel(_secondLevel).AddLevel(_firsLevel).AddLevel(_lastLevel).AddLevel(_firsLevel).AddLevel(_secondLevel).AddLevel(_firsLevel).
            AddLevel(_lastLevel).AddLevel(_secondLevel).AddLevel(_firsLevel).AddLevel(_lastLevel));
    }

    public override List<int> StartRaffle(int bidGroupIndex, int gameId)
    {
        _alreadyTriedToChangeReward = false;
        return base.StartRaffle(bidGroupIndex, gameId);
    }

    protected override void TryToInsertAnyPrize(List<int> reservedPositions)
    {
        // Levels 1 and 2 keep the base behaviour; only level 3 tries the multiplier prize.
        if (currentLevel.Level.Index != 3)
        {
            base.TryToInsertAnyPrize(reservedPositions);
            return;
        }

        TryToMakePatternFoundWithOnlyOnePositionMissing(reservedPositions);
    }

    private void TryToMakePatternFoundWithOnlyOnePositionMissing(List<int> reservedPositions)
    {
        if (_alreadyTriedToChangeReward)
            return;

        _alreadyTriedToChangeReward = true;
        // Gate on the level's prize probability: with 0.2, about one attempt in five goes on.
        if (Random.value >= _lastLevel.PrizeProbability)
            return;
        var probability = Random.value;
        var previousMultiplier = RewardMultiplier;
        bool isChangeMultiplierPossible;
        // Draw split: below 0.5 doubles, 0.5 up to 0.75 multiplies by 5, and the rest by 10. For
        // example, a multiplier of 1 and a draw of 0.8 give 10.
        if (probability < 0.5f)
        {
            RewardMultiplier *= 2;
            // A doubled multiplier is kept even when the gain rate passes MaxRate; only x5 and x10
            // are checked against it below.
            isChangeMultiplierPossible = false;
            CurrentHotPiaoPrize = HotPiaoPrize.X2;
        }
        else if(probability < 0.75f)
        {
            RewardMultiplier *= 5;
            isChangeMultiplierPossible = true;
            CurrentHotPiaoPrize = HotPiaoPrize.X5;
        }
        else
        {
            RewardMultiplier *= 10;
            isChangeMultiplierPossible = true;
            CurrentHotPiaoPrize = HotPiaoPrize.X10;
        }

        var prize = RaffleManager.GetRandom(_allowedPrizesToGainRewardsMultiplier);
        var changedRewards = InsertRemainderPrizeNumbers(reservedPositions, prize, false);
        // Rolling back restores the earlier multiplier and removes every position inserted for the
        // prize.
        if ((isChangeMultiplierPossible && InstantGainRate > _lastLevel.MaxRate.Value) || ProhibitedPrizeWasRaffled)
        {
            RewardMultiplier = previousMultiplier;
            foreach (var position in changedRewards)
            {
                RemoveNumber(position, FlagChangeTo.True);
            }
            return;
        }

        // Only a kept prize is registered and the raffled prize list refreshed.
        RegisterPrizeGained();
        UpdateRaffledPrizes();
    }

    protected override void ShuffleRaffledNumbers()
    {
        // On level 3, only the first 18 numbers are shuffled among themselves; everything from
        // position 18 on, including the middle line, keeps its order.
        if (currentLevel != null && currentLevel.Level.Index == 3)
        {
            var reservedPositions = raffledNumbers.GetRange(0, _itemsMoreOrLessToMiddle);
            raffledNumbers.RemoveRange(0, _itemsMoreOrLessToMiddle);
            this.Shuffle(reservedPositions);
            raffledNumbers.InsertRange(0, reservedPositions);
            return;                
        }

        base.ShuffleRaffledNumbers();

        // Repeats until no eligible line prize is found among the first 18 numbers, since a swap
        // can bring a new match into that block.
        while (true)
        {
            var reservedPositions = raffledNumbers.GetRange(0, _itemsMoreOrLessToMiddle);
            var middleLinePositions = raffledNumbers.GetRange(_itemsMoreOrLessToMiddle, 12);

            var raffledPrizes = GetRaffledPrizes(reservedPositions, false);
            var patternsWithOnlyOnePositionMissing = GetPatternsWithOnlyOnePositionMissing(raffledPrizes);
            if (patternsWithOnlyOnePositionMissing.Count == 0)
            {
                break;
            }

            foreach (var prize in patternsWithOnlyOnePositionMissing)
            {
                // One number of the prize on its card trades places with a random number from the
                // 12 middle-line positions, moving it out of the reserved block.
                var randomPositionInRippedPrize = RaffleManager.GetRandom(prize.Prize.GetNumbers(prize.Card));
                var invalidPositionToInsertInRippedPrize = raffledNumbers.FindIndex(p => p == randomPositionInRippedPrize);
                var randomPositionInMiddleLine = RaffleManager.GetRandom(middleLinePositions);
                var invalidPositionMiddleLine = raffledNumbers.FindIndex(p => p == randomPositionInMiddleLine);
                raffledNumbers.Remove(randomPositionInRippedPrize);
                raffledNumbers.Remove(randomPositionInMiddleLine);
                raffledNumbers.Insert(invalidPositionMiddleLine, randomPositionInRippedPrize);
                raffledNumbers.Insert(invalidPositionToInsertInRippedPrize, randomPositionInMiddleLine);
            }
        }
    }

    /// <summary>
    /// Returns the first raffled entry for each eligible line prize, in list order; a prize with no
    /// entry is skipped, so the result holds at most three items.
    /// </summary>
    private List<RaffleManager.PrizeInCard> GetPatternsWithOnlyOnePositionMissing(List<RaffleManager.PrizeInCard> raffledPrizes)
    {
        var missingPrizes = new List<RaffleManager.PrizeInCard>();
        foreach (var allowedPrizeToGainRewardsMultiplier in _allowedPrizesToGainRewardsMultiplier)
        {
            var patternToModify = raffledPrizes.Find(p => p.Prize == allowedPrizeToGainRewardsMultiplier);
            if(patternToModify != null)
                missingPrizes.Add(patternToModify);
        }

        return missingPrizes;
    }

    /// <summary>
    /// Only X2, X5 and X10 are assigned in this class.
    /// </summary>
    public enum HotPiaoPrize
    {
        X2 = 0,
        X5 = 1,
        X10 = 2,
        X30 = 3,
        X35 = 4,
        X40 = 5,
        X50 = 6,
    }
}
