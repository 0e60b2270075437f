namespace TorveRo.Gameplay.LuckyWheel
{
	/// <summary>
	/// Lucky wheel outcome: the stake times 2 to 14, or the bonus.
	/// </summary>
	public enum Result
	{
		X2,
		X3,
		X4,
		X5,
		X6,
		X7,
		X8,
		X9,
		X10,
		X11,
		X12,
		X13,
		X14,
		Bonus
	}
}
