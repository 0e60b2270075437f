/*
 * Pairs a Prize with the slot positions that formed it. The constructor creates an empty list, and
 * ContainsSlotIndex scans it to test a line and row.
 */
using System.Collections.Generic;

namespace EvbeVia.TorveRo.Gameplay
{
    public class EarnedPrize
    {
        public EarnedPrize()
        {
            SlotIndexes = new List<SlotIndex>();
        }

        public Prize PrizeInfo { get; set; }
        public List<SlotIndex> SlotIndexes { get; set; }

        public bool ContainsSlotIndex(int line, int row)
        {
            foreach (var slotIndex in SlotIndexes)
                if (slotIndex.Line == line && slotIndex.Row == row) return true;
            return false;
        }
    }
}
