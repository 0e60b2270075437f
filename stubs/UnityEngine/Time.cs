// Part of the Unity engine stand-in (not the real engine): Time (simulated: advanced by Host.Step).
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_unscaledTime;
        internal static float s_deltaTime, s_unscaledDeltaTime, s_fixedTime;
        internal static bool s_inFixed;
        static float s_timeScale = 1f;

        public static float time => (float)s_time;
        public static float timeSinceLevelLoad => (float)(s_time - s_levelLoadTime);
        internal static double s_levelLoadTime;
        public static float deltaTime => s_inFixed ? fixedDeltaTime : s_deltaTime;
        /// <summary>
        /// Unity smooths this value over recent frames; here it is just the last scaled step.
        /// </summary>
        public static float smoothDeltaTime => s_deltaTime;
        public static float unscaledTime => (float)s_unscaledTime;
        public static float unscaledDeltaTime => s_unscaledDeltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float fixedTime => s_fixedTime;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get => s_timeScale; set => s_timeScale = value < 0f ? 0f : value; }
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup => (float)s_unscaledTime;
        public static bool inFixedTimeStep => s_inFixed;

        internal static void Advance(float dt)
        {
            s_unscaledDeltaTime = dt;
            s_unscaledTime += dt;
            // maximumDeltaTime is not applied here, unlike Unity, which caps deltaTime at it.
            s_deltaTime = dt * s_timeScale;
            s_time += s_deltaTime;
            frameCount++;
        }
        internal static void Reset()
        {
            s_time = s_unscaledTime = s_levelLoadTime = 0; s_deltaTime = s_unscaledDeltaTime = s_fixedTime = 0f;
            s_inFixed = false; s_timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0;
        }
    }
}
