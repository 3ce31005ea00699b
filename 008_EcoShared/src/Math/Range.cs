namespace Eco.Shared.Math
{
    /// <summary>The values from <see cref="Min"/> to <see cref="Max"/>.</summary>
    public struct Range
    {
        public float Min { get; set; }
        public float Max { get; set; }

        public Range(float min, float max) { this.Min = min; this.Max = max; }

        /// <summary>Whether the range starts no later than it ends.</summary>
        public bool IsValid => this.Min <= this.Max;

        public override string ToString() => $"{this.Min} - {this.Max}";
    }
}
