namespace TorveRo.Gameplay
{
	/// <summary>
	/// The reel figures. The ten reward figures come first (0 to 9, GameController.CreatePrizes), then
	/// the two special ones; the order is also the sprite order of the SlotsController.
	/// </summary>
	public enum Figure
	{
		GameShow,
		Camera,
		Money,
		Ring,
		Car,
		House,
		Ship,
		Airplane,
		Girl,
		Man,
		FreeGame,
		Jackpot
	}

	/// <summary>
	/// How a prize is found: a run on a bet line from the left, its figures anywhere on a bet line, or
	/// anywhere on the screen.
	/// </summary>
	public enum PrizeCheckType
	{
		TogetherInLine,
		SeparatedInLine,
		OnScreen
	}

	/// <summary>
	/// One bet line: its number (1 to 25) and, per reel, the row it crosses.
	/// </summary>
	public class PrizeLine
	{
		public int Index { get; set; }
		public int[] Lines { get; set; }
	}

	/// <summary>
	/// A prize earned by figures counted on the whole screen.
	/// </summary>
	public class ScreenEarnedPrize : EarnedPrize
	{
	}

	/// <summary>
	/// Collects the screen positions of one screen prize's figure.
	/// </summary>
	public class ScreenPrizeCounter
	{
		public Prize prize;
		public System.Collections.Generic.List<SlotIndex> slotIndexes = new System.Collections.Generic.List<SlotIndex>();
	}
}
