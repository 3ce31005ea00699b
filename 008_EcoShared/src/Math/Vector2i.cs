namespace Eco.Shared.Math
{
    using System;
    using System.Collections.Generic;

    /// <summary>A point or size on a grid.</summary>
    public struct Vector2i : IEquatable<Vector2i>
    {
        public int x;
        public int y;

        public Vector2i(int x, int y) { this.x = x; this.y = y; }

        public static Vector2i Zero => new Vector2i(0, 0);
        public static Vector2i One => new Vector2i(1, 1);
        public static Vector2i Left => new Vector2i(-1, 0);
        public static Vector2i Right => new Vector2i(1, 0);
        public static Vector2i NegOne => new Vector2i(-1, -1);

        /// <summary>The plot that holds this world position (x, z).</summary>
        public PlotPos ToPlotPos() => PlotPos.FromWorldPos(this);

        public int X => this.x;
        public int Y => this.y;

        /// <summary>The angle in radians, between -pi and pi, from another direction to this one.</summary>
        public float AngleRad(Vector2i other) => (float)System.Math.Atan2((double)other.x * this.y - (double)other.y * this.x, (double)other.x * this.x + (double)other.y * this.y);

        /// <summary>The block position with x from this x, z from this y, and the given height.</summary>
        public Vector3i X_Z(int y) => new Vector3i(this.x, y, this.y);

        /// <summary>The column wrapped into a world of <paramref name="size"/>.</summary>
        public Vector2i Wrap(Vector2i size) => new Vector2i(((this.x % size.x) + size.x) % size.x, ((this.y % size.y) + size.y) % size.y);

        public static implicit operator Vector2i((int x, int y) xy) => new Vector2i(xy.x, xy.y);
        public static Vector2i operator +(Vector2i a, Vector2i b) => new Vector2i(a.x + b.x, a.y + b.y);
        public static Vector2i operator *(Vector2i a, int f) => new Vector2i(a.x * f, a.y * f);

        /// <summary>Every cell of a grid of this size, row by row.</summary>
        public IEnumerable<Vector2i> XYIter()
        {
            for (var iy = 0; iy < this.y; iy++)
                for (var ix = 0; ix < this.x; ix++)
                    yield return new Vector2i(ix, iy);
        }

        public static Vector2i operator /(Vector2i a, int d) => new Vector2i(a.x / d, a.y / d);
        public static bool operator ==(Vector2i a, Vector2i b) => a.Equals(b);
        public static bool operator !=(Vector2i a, Vector2i b) => !a.Equals(b);

        public bool Equals(Vector2i other) => this.x == other.x && this.y == other.y;
        public override bool Equals(object obj) => obj is Vector2i other && this.Equals(other);
        public override int GetHashCode() => (this.x * 397) ^ this.y;
        public override string ToString() => $"({this.x}, {this.y})";
    }
}
