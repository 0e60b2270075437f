/*
 * Counts elapsed and remaining time toward a duration and reports progress through delegate
 * callbacks. The caller drives it by passing absolute times to Update. It is built paused, and
 * Start resumes it unless the duration is already used up. Each time elapsed time crosses a whole
 * second, RecalculateTime splits elapsed and remaining time into days, hours, minutes and seconds,
 * and the tick delegates fire. Reaching the duration pauses the timer and raises TimePassedEvent.
 */
using UnityEngine;
using System;

namespace Jaltalor
{
    public class SessionTimer
    {
        public Action<float> TickPassedFullSecondsEvent = default;

        public Action<float> TickRestFullSecondsEvent = default;

        public Action<int, int, int, float> TickPassedDaysHourMinSecEvent = default;

        public Action<int, int, int, float> TickRestDaysHourMinSecEvent = default;

        public Action TimePassedEvent = default;

        public float InitTime { get; private set; } = 0;

        /// <summary>
        /// True once elapsed time reaches InitTime, so a zero duration counts as finished before
        /// any Update.
        /// </summary>
        public bool IsTimePassed => passedTime >= InitTime;

        private float prevTime = 0;
        private float passedTime = 0;
        private float passedFS = 0;
        private bool pause = false;
        private bool firstTick = true;

        private int passedDays = 0;
        private int passedHours = 0;
        private int passedMin = 0;
        private float passedSec = 0;

        private int restDays = 0;
        private int restHours = 0;
        private int restMin = 0;
        private float restSec = 0;


        /// <summary>
        /// Negative durations are clamped to zero.
        /// </summary>
        public SessionTimer(float initTime)
        {
            initTime = Mathf.Max(0, initTime);
            InitTime = initTime;

            pause = true;
        }

        public void GetPassedTime(out int days, out int hours, out int min, out float sec)
        {
            days = passedDays;
            hours = passedHours;
            min = passedMin;
            sec = passedSec;
        }

        public void GetRestTime(out int days, out int hours, out int min, out float sec)
        {
            days = restDays;
            hours = restHours;
            min = restMin;
            sec = restSec;
        }

        private float remainder = default;
        private float restTotal = default;

        public void Start()
        {
            if (IsTimePassed) return;
            pause = false;
        }

        public void Pause() => pause = true;

        /// <summary>
        /// Clears elapsed time and resumes; firstTick makes the next Update reseed prevTime and
        /// re-raise the ticks with fresh values.
        /// </summary>
        public void Restart()
        {
            passedTime = 0;
            passedFS = 0;
            pause = false;
            firstTick = true;
        }

        public void Update(float time)
        {
            // The first call seeds prevTime so the delta below is zero, and broadcasts the current
            // values once.
            if (firstTick)
            {
                firstTick = false;
                prevTime = time;
                RecalculateTime();

                TickPassedFullSecondsEvent(passedFS);
                TickRestFullSecondsEvent(InitTime - passedFS);

                TickPassedDaysHourMinSecEvent(passedDays, passedHours, passedMin, passedSec);
                TickRestDaysHourMinSecEvent(restDays, restHours, restMin, restSec);
            }

            // The delta is taken even while paused, so paused spans never count toward elapsed
            // time.
            float delta = time - prevTime;
            prevTime = time;

            if (pause) return;

            passedTime += delta;

            if (passedTime - passedFS >= 1f)
            {
                // Example: passedFS 3 and passedTime 4.2 give 4; a jump of several seconds in one
                // delta still raises a single tick.
                passedFS = Mathf.Floor(passedTime);

                RecalculateTime();

                TickPassedFullSecondsEvent(passedFS);
                TickRestFullSecondsEvent(InitTime - passedFS);

                TickPassedDaysHourMinSecEvent(passedDays, passedHours, passedMin, passedSec);
                TickRestDaysHourMinSecEvent(restDays, restHours, restMin, restSec);
            }

            // Reaching the duration pauses the timer, so TimePassedEvent fires once until Restart.
            if (IsTimePassed && !pause)
            {
                pause = true;
                TimePassedEvent();
            }
        }

        /// <summary>
        /// Splits elapsed and remaining time by 86400, 3600 and 60 seconds; for example, 90061.5 s
        /// gives 1 day, 1 hour, 1 minute and 1.5 s. Remaining time is clamped to zero.
        /// </summary>
        private void RecalculateTime()
        {
            passedDays = (int)(passedTime / 86400f);
            remainder = passedTime - passedDays * 86400f;
            passedHours = (int)(remainder / 3600f);
            remainder = remainder - passedHours * 3600f;
            passedMin = (int)(remainder / 60f);
            remainder = remainder - passedMin * 60f;
            passedSec = remainder;

            restTotal = InitTime - passedTime;
            restTotal = Mathf.Max(0, restTotal);

            restDays = (int)(restTotal / 86400f);
            remainder = restTotal - restDays * 86400f;
            restHours = (int)(remainder / 3600f);
            remainder = remainder - restHours * 3600f;
            restMin = (int)(remainder / 60f);
            remainder = remainder - restMin * 60f;
            restSec = remainder;
        }

        /// <summary>
        /// Extends the duration by a non-negative span, and is ignored once the timer has finished.
        /// </summary>
        public void AddTimeSpan(float timeSpan)
        {
            if (IsTimePassed) return;
            timeSpan = Mathf.Max(0, timeSpan);
            InitTime += timeSpan;
        }
    }

}
