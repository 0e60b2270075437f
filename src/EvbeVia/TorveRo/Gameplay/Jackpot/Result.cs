/*
 * A jackpot outcome holding a result type and an integer reward.
 */
namespace EvbeVia.TorveRo.Gameplay.Jackpot
{
	public class Result
	{
		public enum Type
		{
			Win,
			Restart,
			GrandWheel,
			Exit
		}

		public Type type;
		public int winReward;
	}
}
