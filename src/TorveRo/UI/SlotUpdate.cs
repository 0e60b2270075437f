using TorveRo.Gameplay;

namespace TorveRo.UI
{
	/// <summary>
	/// New state (and figure) of the reel cell at line 0 to 2, row 0 to 4.
	/// </summary>
	public class SlotUpdate
	{
		public int line;
		public int row;
		public SlotMilionario.State newState;
		public Figure figure;
	}

	/// <summary>
	/// New state of the line number lamp 1 to 25.
	/// </summary>
	public class PrizeLineNumberUpdate
	{
		public int number;
		public PrizeLineNumber.State newState;
	}
}
