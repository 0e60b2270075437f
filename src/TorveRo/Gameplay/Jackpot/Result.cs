/*
 * Pairs one of four outcome kinds with an integer reward amount.
 */
using System;

namespace TorveRo.Gameplay.Jackpot
{
    public class Result
    {
        public Type type;
        public int winReward;

        public enum Type
        {
            Win,
            Restart,
            GrandWheel,
            Exit
        }
    }
}
