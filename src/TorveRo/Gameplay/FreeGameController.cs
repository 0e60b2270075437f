/*
 * Holds the state of a free-game run. Start enables it with a repetition count and multiplier and
 * clears progress and gain; callers then count repetitions, add winnings or extend the run until
 * Stop.
 */
namespace TorveRo.Gameplay
{
    public class FreeGameController
    {
        public bool Enabled { get; private set; }
        public int CurrentRepetition { get; private set; }
        public int MaxRepetitions { get; private set; }
        /// <summary>
        /// Unlike the other properties, the multiplier can be changed from outside after Start.
        /// </summary>
        public int Multiplication { get; set; }
        public int Gain { get; private set; }

        public void Start(int repetitions, int multiplication)
        {
            Enabled = true;
            CurrentRepetition = 0;
            MaxRepetitions = repetitions;
            Multiplication = multiplication;
            Gain = 0;
        }

        public void Stop()
        {
            Enabled = false;
        }

        public void IncreaseRepetition()
        {
            CurrentRepetition++;
        }

        public void IncreaseMaxRepetitions()
        {
            MaxRepetitions += 5;
        }

        public void IncrementGain(int value)
        {
            Gain += value;
        }
    }
}
