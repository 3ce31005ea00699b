// Stand-in for SharpNoise.Modules.Perlin of the SharpNoise library (not served by any registry):
// octaves of smoothed value noise, in about [-1, 1].
namespace SharpNoise.Modules
{
    using System;

    /// <summary>Coherent noise made of <see cref="OctaveCount"/> layers of value noise.</summary>
    public class Perlin : Module
    {
        public double Frequency { get; set; } = 1;
        public double Lacunarity { get; set; } = 2;
        public double Persistence { get; set; } = 0.5;
        public int OctaveCount { get; set; } = 6;
        public int Seed { get; set; }

        public Perlin()
            : base(0)
        {
        }

        /// <summary>
        /// This stub sums value noise from hashed lattice corners and divides by the summed
        /// amplitudes; SharpNoise's Perlin uses gradient noise, returns the sum undivided and has a
        /// NoiseQuality setting that this stub lacks.
        /// </summary>
        public override double GetValue(double x, double y, double z)
        {
            double value = 0, amplitude = 1, total = 0;
            x *= this.Frequency; y *= this.Frequency; z *= this.Frequency;
            for (var octave = 0; octave < this.OctaveCount; octave++)
            {
                value += amplitude * this.Noise(x, y, z, this.Seed + octave);
                total += amplitude;
                amplitude *= this.Persistence;
                x *= this.Lacunarity; y *= this.Lacunarity; z *= this.Lacunarity;
            }
            return total == 0 ? 0 : value / total;
        }

        double Noise(double x, double y, double z, int seed)
        {
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y), z0 = (int)Math.Floor(z);
            double fx = Smooth(x - x0), fy = Smooth(y - y0), fz = Smooth(z - z0);
            double Lerp(double a, double b, double t) => a + (b - a) * t;
            double Corner(int dx, int dy, int dz) => Hash(x0 + dx, y0 + dy, z0 + dz, seed);
            return Lerp(
                Lerp(Lerp(Corner(0, 0, 0), Corner(1, 0, 0), fx), Lerp(Corner(0, 1, 0), Corner(1, 1, 0), fx), fy),
                Lerp(Lerp(Corner(0, 0, 1), Corner(1, 0, 1), fx), Lerp(Corner(0, 1, 1), Corner(1, 1, 1), fx), fy),
                fz);
        }

        static double Smooth(double t) => t * t * (3 - 2 * t);

        static double Hash(int x, int y, int z, int seed)
        {
            unchecked
            {
                var n = x * 1619 + y * 31337 + z * 6971 + seed * 1013;
                n = (n << 13) ^ n;
                return 1.0 - ((n * (n * n * 60493 + 19990303) + 1376312589) & 0x7fffffff) / 1073741824.0;
            }
        }
    }
}
