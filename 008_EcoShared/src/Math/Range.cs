namespace Eco.Shared.Math
{
    /// <summary>The values from <see cref="Min"/> to <see cref="Max"/>.</summary>
    public struct Range
    {
        [Newtonsoft.Json.JsonIgnore] public float min;
        [Newtonsoft.Json.JsonIgnore] public float max;

        public float Min { get => this.min; set => this.min = value; }
        public float Max { get => this.max; set => this.max = value; }

        public Range(float min, float max) { this.min = min; this.max = max; }

        /// <summary>Whether the range starts no later than it ends.</summary>
        public bool IsValid => this.Min <= this.Max;

        /// <summary>The span from <see cref="Min"/> to <see cref="Max"/>.</summary>
        public float Diff => this.max - this.min;

        /// <summary>The value <paramref name="percent"/> of the way from <see cref="Min"/> to <see cref="Max"/>.</summary>
        public float Interpolate(float percent) => this.min + percent * this.Diff;

        /// <summary>How far through the range a value lies: 0 at <see cref="Min"/>, 1 at <see cref="Max"/>, not clamped.</summary>
        public float PercentThrough(float value) => this.Diff == 0 ? 0 : (value - this.min) / this.Diff;

        /// <summary>The value brought within the range.</summary>
        public float Clamp(float value) => value < this.min ? this.min : value > this.max ? this.max : value;

        public override string ToString() => $"{this.Min} - {this.Max}";
    }
}
