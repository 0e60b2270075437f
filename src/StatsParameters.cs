/*
 * Holds the game's tuning values as static properties and stores them in PlayerPrefs. The static
 * constructor runs when the class is first used. If the saved flag exists, it reads every value
 * back; otherwise it fills in hard-coded defaults and writes them out at once, so later launches
 * read the stored values. Top-level values use fixed keys, while each mode's three values use a
 * key prefix followed by the mode's Name. Changes made through the setters are kept beyond the
 * session only after Save is called.
 */
using UnityEngine;

public static class StatsParameters
{
    #region Constants
    public const string VERSION = "v8";

    /// <summary>
    /// Whether this key exists, not its value, decides if the constructor loads saved values or
    /// defaults.
    /// </summary>
    const string SAVED = "Stats_Saved";
    const string MAX_RATE = "Stats_MaxRate";
    const string HIGH_MAXRATE_OFFSET = "Stats_HighMaxRateOffset";
    const string SPENTSTEP_REDUCTION = "Stats_SpentStepReduction";
    const string EXTRAS_BY_ROUTINE = "Stats_MinExtrasByRoutine";
    const string BALANCE_FOR_ACUMULATED = "Stats_MinBalanceForAccumulated";
    const string PRIZES_RANGE = "Stats_MaxPrizesRange";
    const string BALANCE_FOR_BINGOG1 = "Stats_MinBalanceForBingoG1";
    const string BALANCE_FOR_BINGOG2 = "Stats_MinBalanceForBingoG2";
    const string BALANCE_FOR_BINGOG3 = "Stats_MinBalanceForBingoG3";
    const string BALANCE_FOR_PACHINKO_LETTER_O = "Stats_MinBalanceForPachinkoLetterO";
    const string BALLLIMIT_L2 = "Stats_ShowBallLimitLevel2";
    const string BALLLIMIT_L3 = "Stats_ShowBallLimitLevel3";
    const string BALLLIMIT_L4 = "Stats_ShowBallLimitLevel4";
    /// <summary>
    /// These three mode keys are prefixes with the mode's Name appended, so Bad's games amount is
    /// stored under "Stats_ModeGamesAmountBad".
    /// </summary>
    const string GAMES_AMOUNT = "Stats_ModeGamesAmount";
    const string PRIZE_PROBABILITY = "Stats_PrizesProbability";
    const string MAX_RATE_CHANGE = "Stats_ModeMaxRateChange";

    /// <summary>
    /// These names become part of the PlayerPrefs keys, so changing one leaves that mode's saved
    /// values under the old keys and the mode then loads as 0.
    /// </summary>
    public const string BAD_MODE_NAME = "Bad";
    public const string MEDIUM_MODE_NAME = "Medium";
    public const string NEUTRAL_MODE_NAME = "Neutral";
    public const string LUCK_MODE_NAME = "Luck";
    public const string MODERATE_MODE_NAME = "Moderate";
    #endregion

    #region Properties

    public static float MaxRate { get; set; }
    public static float HighMaxRateOffset { get; set; }
    public static int SpentStepReduction { get; set; }
    public static int MinExtrasByRoutine { get; set; }
    public static int MinBalanceForAccumulated { get; set; }
    public static int MaxPrizesRange { get; set; }
    public static int MinBalanceForBingoG1 { get; set; }
    public static int MinBalanceForBingoG2 { get; set; }
    public static int MinBalanceForBingoG3 { get; set; }
    public static int MinBalanceForPachinkoLetterO { get; set; }
    public static float ShowBallLimitLevel2 { get; set; }
    public static float ShowBallLimitLevel3 { get; set; }
    public static float ShowBallLimitLevel4 { get; set; }

    public static ModeParameters BadMode { get; set; }
    public static ModeParameters MediumMode { get; set; }
    public static ModeParameters NeutralMode { get; set; }
    public static ModeParameters LuckMode { get; set; }
    public static ModeParameters ModerateMode { get; set; }

    #endregion

    /// <summary>
    /// Defaults are saved immediately so the flag and every key exist from the first run onward.
    /// </summary>
    static StatsParameters()
    {
        if (PlayerPrefs.HasKey(SAVED))
            LoadPlayerPrefsParameters();
        else
        {
            LoadDefaultParameters();
            Save();
        }
    }

    /// <summary>
    /// PlayerPrefs returns 0 for a missing key, so a key that is absent while the flag is present
    /// loads as 0 rather than as its default.
    /// </summary>
    private static void LoadPlayerPrefsParameters()
    {
        MaxRate = PlayerPrefs.GetFloat(MAX_RATE);
        HighMaxRateOffset = PlayerPrefs.GetFloat(HIGH_MAXRATE_OFFSET);
        SpentStepReduction = PlayerPrefs.GetInt(SPENTSTEP_REDUCTION);
        MinExtrasByRoutine = PlayerPrefs.GetInt(EXTRAS_BY_ROUTINE);
        MinBalanceForAccumulated = PlayerPrefs.GetInt(BALANCE_FOR_ACUMULATED);
        MaxPrizesRange = PlayerPrefs.GetInt(PRIZES_RANGE);
        MinBalanceForBingoG1 = PlayerPrefs.GetInt(BALANCE_FOR_BINGOG1);
        MinBalanceForBingoG2 = PlayerPrefs.GetInt(BALANCE_FOR_BINGOG2);
        MinBalanceForBingoG3 = PlayerPrefs.GetInt(BALANCE_FOR_BINGOG3);
        MinBalanceForPachinkoLetterO = PlayerPrefs.GetInt(BALANCE_FOR_PACHINKO_LETTER_O);
        ShowBallLimitLevel2 = PlayerPrefs.GetFloat(BALLLIMIT_L2);
        ShowBallLimitLevel3 = PlayerPrefs.GetFloat(BALLLIMIT_L3);
        ShowBallLimitLevel4 = PlayerPrefs.GetFloat(BALLLIMIT_L4);

        // New mode objects are created with only Name set, because LoadMode needs the name to
        // build the keys it reads.
        BadMode = new ModeParameters { Name = BAD_MODE_NAME };
        MediumMode = new ModeParameters { Name = MEDIUM_MODE_NAME };
        NeutralMode = new ModeParameters { Name = NEUTRAL_MODE_NAME };
        LuckMode = new ModeParameters { Name = LUCK_MODE_NAME };
        ModerateMode = new ModeParameters { Name = MODERATE_MODE_NAME };

        LoadMode(BadMode);
        LoadMode(MediumMode);
        LoadMode(NeutralMode);
        LoadMode(LuckMode);
        LoadMode(ModerateMode);
    }

    /// <summary>
    /// Reads the mode's values from keys built by appending mode.Name to each prefix, so Name must
    /// be set before the call.
    /// </summary>
    private static void LoadMode(ModeParameters mode)
    {
        mode.GamesAmount = PlayerPrefs.GetInt(GAMES_AMOUNT + mode.Name);
        mode.PrizesProbability = PlayerPrefs.GetFloat(PRIZE_PROBABILITY + mode.Name);
        mode.MaxRateChange = PlayerPrefs.GetFloat(MAX_RATE_CHANGE + mode.Name);
    }

    /// <summary>
    /// Resets every property to its default in memory only; nothing is written until Save is
    /// called.
    /// </summary>
    public static void ld()
    {
        LoadDefaultParameters();
    }

    /// <summary>
    /// Replaces all five mode objects with new instances, so references to the old mode objects
    /// held elsewhere stop reflecting the current values.
    /// </summary>
    private static void LoadDefaultParameters()
    {
        MaxRate = 0.88f;
        HighMaxRateOffset = 0.03f;
        SpentStepReduction = 10000;
        MinExtrasByRoutine = 6;
        MinBalanceForAccumulated = 70000;
        MaxPrizesRange = 3;
        MinBalanceForBingoG1 = 9000;
        MinBalanceForBingoG2 = 18000;
        MinBalanceForBingoG3 = 36000;
        MinBalanceForPachinkoLetterO = 20000;
        ShowBallLimitLevel2 = 0.4f;
        ShowBallLimitLevel3 = 0.2f;
        ShowBallLimitLevel4 = 0.2f;

        BadMode = new ModeParameters
        {
            Name = BAD_MODE_NAME,
            GamesAmount = 8,
            PrizesProbability = 0.25f,
            MaxRateChange = 0
        };
        MediumMode = new ModeParameters
        {
            Name = MEDIUM_MODE_NAME,
            GamesAmount = 4,
            PrizesProbability = 0.75f,
            MaxRateChange = 0.03f
        };
        NeutralMode = new ModeParameters
        {
            Name = NEUTRAL_MODE_NAME,
            GamesAmount = 3,
            PrizesProbability = 0.25f,
            MaxRateChange = 0
        };
        LuckMode = new ModeParameters
        {
            Name = LUCK_MODE_NAME,
            GamesAmount = 5,
            PrizesProbability = 0.75f,
            MaxRateChange = 0.04f
        };
        ModerateMode = new ModeParameters
        {
            Name = MODERATE_MODE_NAME,
            GamesAmount = 8,
            PrizesProbability = 0.5f,
            MaxRateChange = 0.01f
        };
    }

    /// <summary>
    /// The flag is written along with the values, and PlayerPrefs.Save at the end flushes
    /// everything to storage, so one call stores the whole set.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetInt(SAVED, 1);
        PlayerPrefs.SetFloat(MAX_RATE, MaxRate);
        PlayerPrefs.SetFloat(HIGH_MAXRATE_OFFSET, HighMaxRateOffset);
        PlayerPrefs.SetInt(SPENTSTEP_REDUCTION, SpentStepReduction);
        PlayerPrefs.SetInt(EXTRAS_BY_ROUTINE, MinExtrasByRoutine);
        PlayerPrefs.SetInt(BALANCE_FOR_ACUMULATED, MinBalanceForAccumulated);
        PlayerPrefs.SetInt(PRIZES_RANGE, MaxPrizesRange);
        PlayerPrefs.SetInt(BALANCE_FOR_BINGOG1, MinBalanceForBingoG1);
        PlayerPrefs.SetInt(BALANCE_FOR_BINGOG2, MinBalanceForBingoG2);
        PlayerPrefs.SetInt(BALANCE_FOR_BINGOG3, MinBalanceForBingoG3);
        PlayerPrefs.SetInt(BALANCE_FOR_PACHINKO_LETTER_O, MinBalanceForPachinkoLetterO);
        PlayerPrefs.SetFloat(BALLLIMIT_L2, ShowBallLimitLevel2);
        PlayerPrefs.SetFloat(BALLLIMIT_L3, ShowBallLimitLevel3);
        PlayerPrefs.SetFloat(BALLLIMIT_L4, ShowBallLimitLevel4);

        SaveMode(BadMode);
        SaveMode(MediumMode);
        SaveMode(NeutralMode);
        SaveMode(LuckMode);
        SaveMode(ModerateMode);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes under the same Name-suffixed keys that LoadMode reads; a mode whose Name differs
    /// would be saved where loading does not look.
    /// </summary>
    private static void SaveMode(ModeParameters mode)
    {
        PlayerPrefs.SetInt(GAMES_AMOUNT + mode.Name, mode.GamesAmount);
        PlayerPrefs.SetFloat(PRIZE_PROBABILITY + mode.Name, mode.PrizesProbability);
        PlayerPrefs.SetFloat(MAX_RATE_CHANGE + mode.Name, mode.MaxRateChange);
    }

    /// <summary>
    /// One outcome profile, where Name identifies the mode and also serves as the suffix of its
    /// stored keys.
    /// </summary>
    public class ModeParameters
    {
        public string Name { get; set; }
        public int GamesAmount { get; set; }
        public float PrizesProbability { get; set; }
        public float MaxRateChange { get; set; }
    }
}
