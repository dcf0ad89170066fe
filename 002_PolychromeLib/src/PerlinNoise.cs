/*
 * Produces smooth 2D noise in 0–1 by summing eight octaves of cosine-interpolated lattice noise.
 * Each lattice value comes from an integer hash seeded with three random numbers chosen once per
 * process, so patterns repeat within a run but differ between runs.
 */
using System;

namespace PolychromeLib
{
    /// <summary>
    /// Provides the ability to create pseudo-random values over time.
    /// </summary>
    public static class PerlinNoise
    {
        private static Random r = new Random();
        private static int r1 = r.Next(1000, 10000);
        private static int r2 = r.Next(100000, 1000000);
        private static int r3 = r.Next(1000000000, 2000000000);

        /// <summary>
        /// Given x and y coordinates, it will return a value between 0 and 1.
        /// </summary>
        /// <param name="x">Horizontal coordinate.</param>
        /// <param name="y">Vertical coordinate.</param>
        /// <returns> a value between 0 and 1.</returns>
        public static double PerlinNoise2d(int x, int y)
        {
            double total = 0;
            double frequency = .015;
            double persistence = .65;
            double octaves = 8;
            double amplitude = 1;

            for (int i = 0; i < octaves; i++)
            {
                // Frequency doubles and amplitude shrinks by 0.65 per octave, so the first octave
                // spans about 67 units per lattice cell and the eighth contributes at weight
                // 0.65^7 ≈ 0.05.
                total = total + Smooth(x * frequency, y * frequency) * amplitude;
                frequency *= 2;
                amplitude *= persistence;
            }

            double noiseMin = 0;
            double noiseMax = 1;

            // With noiseMin 0 and noiseMax 1, total is left unchanged; the clamps below cut
            // negative sums to 0 and sums above 1 down to 1.
            total = (total + noiseMin) * noiseMax;

            if (total < 0)
                total = 0;
            if (total > 1)
                total = 1;

            return total;
        }

        private static double Smooth(double x, double y)
        {
            double v1 = Noise((int)x, (int)y);
            double v2 = Noise((int)x + 1, (int)y);
            double v3 = Noise((int)x, (int)y + 1);
            double v4 = Noise((int)x + 1, (int)y + 1);
            double i1 = Interpolate(v1, v2, (x - (int)x));
            double i2 = Interpolate(v3, v4, (x - (int)x));
            return Interpolate(i1, i2, (y - (int)y));
        }

        private static double Noise(int x, int y)
        {
            int n = (x + y * 57);
            n = (n << 13) ^ n;
            // The mask keeps 0 to 2^31−1, and dividing by 2^30 and subtracting from 1 maps that to
            // about −1..1; overflow in the products wraps.
            return 1.0 - ((n * (n * n * r1 + r2) + r3) & 0x7fffffff) / 1.073741824e9;
        }

        private static double Interpolate(double x, double y, double a)
        {
            double v1 = (1 - Math.Cos(a * Math.PI)) * .5;
            return x * (1 - v1) + y * v1;
        }
    }
}
