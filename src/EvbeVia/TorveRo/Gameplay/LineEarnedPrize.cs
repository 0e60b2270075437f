namespace EvbeVia.TorveRo.Gameplay {
    // Prêmio ganho de uma linha na máquina
    public class LineEarnedPrize : EarnedPrize {
        public PrizeLine PrizeLine { get; set; }
    }
}
