/*
 * Random helpers for ranged floats and ints and percentage rolls, all drawing on one shared
 * System.Random.
 */
using System;

namespace PolychromeLib
{
    public static class RandomNumber
    {
        public static Random random = new Random();

        public static float RandomBetween(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        public static int RandomBetween(int min, int max)
        {
            // Truncates a float in [min, max), so for 0 to 3 the result is 0, 1 or 2. For negative
            // ranges, truncation toward zero shifts results toward zero.
            return (int)RandomBetween((float)min, (float)max);
        }

        public static int RandomInt(int min, int max)
        {
            // Both ends are inclusive: RandomInt(1, 6) calls Next(6) + 1 and yields 1 to 6.
            return random.Next(max - min + 1) + min;
        }

        public static bool PercentChance(float percentChance)
        {
            // A roll in [0, 100) compared against the chance, so 25 is true about a quarter of the
            // time. A chance of 0 is never true, and 100 or more is always true.
            float randomValue = RandomNumber.RandomBetween(0f, 100f);
            if (randomValue < percentChance)
            {
                return true;
            }
            return false;
        }
    }
}
