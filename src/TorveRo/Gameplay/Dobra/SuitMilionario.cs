/*
 * Four card suits; each value is its declared position, 0 to 3.
 */
namespace TorveRo.Gameplay.Dobra
{
	public enum SuitMilionario
	{
		Spade,
		Club,
		Heart,
		Diamond
	}
}
