// Part of the Unity engine stand-in (not the real engine): UnityEngine.Random over one System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// All members draw from this one System.Random under the gate lock, and its algorithm is
        /// not Unity's, so a given seed gives a different sequence of values here than in Unity.
        /// </summary>
        static System.Random rng = new System.Random();
        static int seedValue;
        static readonly object gate = new object();

        public static void Seed(int seed) { InitState(seed); } // host-only: make a run repeatable

        internal static void Reset() { lock (gate) { seedValue = 0; rng = new System.Random(); } }

        public static void InitState(int seed) { lock (gate) { seedValue = seed; rng = new System.Random(seed); } }

        public static int seed { get => seedValue; set => InitState(value); }

        // [0, 1] inclusive, as Unity.
        public static float value { get { lock (gate) return (float)(rng.Next(0, 16777217) / 16777216.0); } }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            lock (gate)
            {
                if (maxExclusive > minInclusive) return (int)(minInclusive + (long)(rng.NextDouble() * ((long)maxExclusive - minInclusive)));
                // Unity: with max < min the result lies in (max, min].
                return (int)(minInclusive - (long)(rng.NextDouble() * ((long)minInclusive - maxExclusive)));
            }
        }

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static Vector2 insideUnitCircle
        {
            get { float a = Range(0f, Mathf.PI * 2f), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
        }
        public static Vector3 insideUnitSphere
        {
            get { Vector3 d = onUnitSphere; return d * (float)Math.Pow(value, 1.0 / 3.0); }
        }
        public static Vector3 onUnitSphere
        {
            get { float z = Range(-1f, 1f), a = Range(0f, Mathf.PI * 2f), r = Mathf.Sqrt(1f - z * z); return new Vector3(Mathf.Cos(a) * r, Mathf.Sin(a) * r, z); }
        }
    }
}
