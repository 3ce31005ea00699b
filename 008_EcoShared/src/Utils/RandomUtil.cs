namespace Eco.Shared.Utils
{
    using System;

    /// <summary>Random numbers shared by every thread.</summary>
    public static class RandomUtil
    {
        static readonly Random random = new Random();

        static T Locked<T>(Func<Random, T> draw)
        {
            lock (random) return draw(random);
        }

        /// <summary>A number from 0 up to (not including) 1.</summary>
        public static float Value => Locked(r => (float)r.NextDouble());

        /// <summary>A number from <paramref name="min"/> up to <paramref name="max"/>.</summary>
        public static float Range(float min, float max) => min + (max - min) * Value;

        /// <summary>A whole number from <paramref name="min"/> up to (not including) <paramref name="max"/>; <paramref name="min"/> when the range is empty.</summary>
        public static int Range(int min, int max) => max <= min ? min : Locked(r => r.Next(min, max));

        /// <summary>True with the probability <paramref name="chance"/> (0..1).</summary>
        public static bool Chance(float chance) => Value < chance;

        /// <summary>True or false, even odds.</summary>
        public static bool CoinToss() => Range(0, 2) == 1;
    }
}
