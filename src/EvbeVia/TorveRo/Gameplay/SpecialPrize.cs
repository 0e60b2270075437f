/*
 * A Prize subtype that adds no members of its own.
 */
namespace EvbeVia.TorveRo.Gameplay {
	public class SpecialPrize : Prize {
	}
}
