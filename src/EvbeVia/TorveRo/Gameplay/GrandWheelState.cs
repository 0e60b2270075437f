/*
 * A game state that adds no behaviour to its State base.
 */
namespace EvbeVia.TorveRo.Gameplay
{
    public class GrandWheelState : State
    {
    }
}
