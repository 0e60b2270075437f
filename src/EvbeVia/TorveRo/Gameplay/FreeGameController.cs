/*
 * Tracks a free-game run. Start turns it on and resets the repetition count and the gain while
 * setting the limit and multiplier, and the other methods step the count, raise the limit by 5 or
 * add gain. Nothing here compares CurrentRepetition with MaxRepetitions. Stop only clears Enabled,
 * so the counts and gain remain readable.
 */
namespace EvbeVia.TorveRo.Gameplay
{
    public class FreeGameController
    {
        public bool Enabled { get; private set; }
        public int CurrentRepetition { get; private set; }
        public int MaxRepetitions { get; private set; }
        public int Multiplication { get; set; }
        public int Gain { get; private set; }

        public void Start(int maxRepetitions, int multiplication)
        {
            Enabled = true;
            CurrentRepetition = 0;
            MaxRepetitions = maxRepetitions;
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
