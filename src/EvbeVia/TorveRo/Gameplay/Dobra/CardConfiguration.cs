/*
 * Holds a card's suit and number for the double-up monitors.
 */
using EvbeVia.TorveRo.UI.Dobra;

namespace EvbeVia.TorveRo.Gameplay.Dobra
{
    public class CardConfiguration
    {
        public Suit suit;
        public int number;
    }
}
