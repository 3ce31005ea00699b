namespace Eco.Shared.Math
{
    using System;

    /// <summary>A plot of land: a square of <see cref="Size"/> by <see cref="Size"/> blocks, numbered from the world's origin.</summary>
    public struct PlotPos : IEquatable<PlotPos>
    {
        /// <summary>The side of a plot, in blocks.</summary>
        public const int Size = 5;

        public int x;
        public int z;

        public PlotPos(int x, int z) { this.x = x; this.z = z; }

        /// <summary>No plot.</summary>
        public static PlotPos Invalid => new PlotPos(int.MinValue, int.MinValue);

        public bool IsValid => this != Invalid;

        /// <summary>The plot that holds the world position (x, z).</summary>
        public static PlotPos FromWorldPos(Vector2i worldPos) => new PlotPos((int)System.Math.Floor(worldPos.x / (double)Size), (int)System.Math.Floor(worldPos.y / (double)Size));

        /// <summary>The world position (x, z) of the plot's first corner.</summary>
        public Vector2i WorldPos => new Vector2i(this.x * Size, this.z * Size);

        /// <summary>The world position (x, z) of the plot's first corner.</summary>
        public Vector2i CornerWorldPos => this.WorldPos;

        /// <summary>The world position (x, z) of the plot's middle.</summary>
        public Vector2i CenterWorldPos => new Vector2i(this.x * Size + Size / 2, this.z * Size + Size / 2);

        public static bool operator ==(PlotPos a, PlotPos b) => a.Equals(b);
        public static bool operator !=(PlotPos a, PlotPos b) => !a.Equals(b);

        public bool Equals(PlotPos other) => this.x == other.x && this.z == other.z;
        public override bool Equals(object obj) => obj is PlotPos other && this.Equals(other);
        public override int GetHashCode() => (this.x * 397) ^ this.z;
        public override string ToString() => $"plot ({this.x}, {this.z})";
    }
}
