namespace Eco.Shared.Utils
{
    using System;

    public static class RandomUtil
    {
        static readonly Random random = new Random();

        /// <summary>A random whole number from <paramref name="min"/> to <paramref name="max"/>, both included; <paramref name="min"/> when max is below it.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            lock (random) return random.Next(min, max + 1);
        }

        /// <summary>True or false, even odds.</summary>
        public static bool CoinToss() => Range(0, 1) == 1;
    }
}
