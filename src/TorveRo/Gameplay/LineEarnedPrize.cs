/*
 * An EarnedPrize that also carries the PrizeLine it belongs to.
 */
using UnityEngine;

namespace TorveRo.Gameplay {
    public class LineEarnedPrize : EarnedPrize {
        public PrizeLine PrizeLine { get; set; }
    }
}
