using UnityEngine;

/// <summary>
/// The player of a slot game: the coins (credits) the game shows and plays with. The accounting
/// (Quamenix.FT_Database) sets them, a bonus wheel (GarmeVio.WheelStarter) adds its prize.
/// </summary>
public class SlotPlayer : MonoBehaviour
{
    public static SlotPlayer Instance { get; private set; }

    public int Coins { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void SetCoinsCount(int coins)
    {
        Coins = coins;
    }

    public void AddCoins(int? coins)
    {
        SetCoinsCount(Coins + (coins ?? 0));
    }
}
