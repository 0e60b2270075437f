/// <summary>
/// Random number generator choices: Unity's built-in one or Mersenne Twister.
/// </summary>
public enum RNGType
{
	Unity,
	MersenneTwister
}
