/*
 * Pairs a line and a row to address one slot.
 */
namespace EvbeVia.TorveRo.Gameplay {
	public class SlotIndex {
		public int Line { get; set; }
		public int Row { get; set; }
	}
}
