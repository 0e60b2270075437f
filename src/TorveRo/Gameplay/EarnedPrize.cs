/*
 * Pairs a prize with the slot positions that formed it. ContainsSlotIndex scans that list linearly
 * and matches only when both line and row agree.
 */
using System.Collections.Generic;

namespace TorveRo.Gameplay
{
    public class EarnedPrize
    {
        public Prize PrizeInfo { get; set; }
        public List<SlotIndex> SlotIndexes { get; set; }

        public EarnedPrize()
        {
            SlotIndexes = new List<SlotIndex>();
        }

        public bool ContainsSlotIndex(int line, int row)
        {
            foreach (var index in SlotIndexes)
            {
                if (index.Line == line && index.Row == row)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
