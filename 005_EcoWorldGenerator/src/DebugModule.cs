/*
 * Passes its single source through unchanged and adds ten read-only statistics. They sample the
 * source on a 0.01-step grid over x and z at y = 0 and report the fraction of samples falling in
 * each tenth of the 0..1 range.
 */
namespace Eco.WorldGenerator
{
    using SharpNoise;
    using SharpNoise.Modules;

    public class DebugModule : Module
    {
        public float Percentile9 => this.GetPercentInRange(0.9, 1.0);
        public float Percentile8 => this.GetPercentInRange(0.8, 0.9);
        public float Percentile7 => this.GetPercentInRange(0.7, 0.8);
        public float Percentile6 => this.GetPercentInRange(0.6, 0.7);
        public float Percentile5 => this.GetPercentInRange(0.5, 0.6);
        public float Percentile4 => this.GetPercentInRange(0.4, 0.5);
        public float Percentile3 => this.GetPercentInRange(0.3, 0.4);
        public float Percentile2 => this.GetPercentInRange(0.2, 0.3);
        public float Percentile1 => this.GetPercentInRange(0.1, 0.2);
        public float Percentile0 => this.GetPercentInRange(0, 0.1);

        public DebugModule()
            :base(1)
        {
        }

        public override double GetValue(double x, double y, double z)
        {
            // With no source linked the value is 0, which counts toward Percentile0.
            return this.Source?.GetValue(x, y, z) ?? 0;
        }

        public Module Source
        {
            get => this.SourceModules[0];
            set => this.SourceModules[0] = value;
        }

        private float GetPercentInRange(double min, double max)
        {
            int count = 0;
            int total = 0;
            for (double i = 0; i < 1.0f; i += 0.01)
            {
                for (double j = 0; j < 1.0f; j += 0.01)
                {
                    double value = this.GetValue(i, 0, j);
                    // Both bounds are inclusive, so a value of exactly 0.5 counts in both
                    // Percentile4 and Percentile5, and values outside 0..1 count in none. Each
                    // property read reruns the whole grid of roughly ten thousand samples.
                    if (value >= min && value <= max)
                        count++;

                    total++;
                }
            }

            return (float)count / total;
        }
    }
}
