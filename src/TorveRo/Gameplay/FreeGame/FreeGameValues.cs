namespace TorveRo.Gameplay.FreeGame
{
	/// <summary>
	/// Number of free spins; the value is the spin count (FreeGameState uses it as such).
	/// </summary>
	public enum Repetition
	{
		Five = 5,
		Ten = 10,
		Fifteen = 15
	}

	/// <summary>
	/// Free-game multiplier; the value is the factor.
	/// </summary>
	public enum Multiplication
	{
		X1 = 1,
		X2 = 2,
		X3 = 3,
		X4 = 4,
		X5 = 5
	}
}
