namespace Eco.Gameplay.Property
{
    using System;
    using Eco.Shared.Math;

    /// <summary>A plot: a square of <see cref="Size"/> by <see cref="Size"/> columns, the unit of property claims.</summary>
    public struct PlotPos : IEquatable<PlotPos>
    {
        public const int Size = 5;

        public PlotPos(int x, int z) { this.X = x; this.Z = z; }

        public int X { get; }
        public int Z { get; }

        /// <summary>The plot that holds a column (x, z).</summary>
        public static PlotPos FromColumn(Vector2i column)
        {
            var wrapped = Eco.Shared.Voxel.World.GetWrappedWorldPosition(column);
            return new PlotPos((int)Math.Floor(wrapped.x / (double)Size), (int)Math.Floor(wrapped.y / (double)Size));
        }

        /// <summary>The plot's first column.</summary>
        public Vector2i CornerWorldPos => new Vector2i(this.X * Size, this.Z * Size);
        /// <summary>The plot's middle column.</summary>
        public Vector2i CenterWorldPos => new Vector2i(this.X * Size + Size / 2, this.Z * Size + Size / 2);

        public bool Equals(PlotPos other) => this.X == other.X && this.Z == other.Z;
        public override bool Equals(object obj) => obj is PlotPos other && this.Equals(other);
        public override int GetHashCode() => (this.X * 397) ^ this.Z;
        public override string ToString() => $"{this.X},{this.Z}";
    }
}
