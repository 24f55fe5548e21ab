// Stand-in for the Unity engine's Random (engine not rebuilt): seeded from UNITY_SEED when set.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = int.TryParse(Environment.GetEnvironmentVariable("UNITY_SEED"), out int seed)
            ? new System.Random(seed) : new System.Random();

        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive > minInclusive ? rng.Next(minInclusive, maxExclusive) : minInclusive;

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * (rng.Next(16777217) / 16777216f);
    }
}
