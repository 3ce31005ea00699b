namespace Eco.Shared.Math
{
    using System;

    /// <summary>A point or size on a grid.</summary>
    public struct Vector2i : IEquatable<Vector2i>
    {
        public int x;
        public int y;

        public Vector2i(int x, int y) { this.x = x; this.y = y; }

        public bool Equals(Vector2i other) => this.x == other.x && this.y == other.y;
        public override bool Equals(object obj) => obj is Vector2i other && this.Equals(other);
        public override int GetHashCode() => (this.x * 397) ^ this.y;
        public override string ToString() => $"({this.x}, {this.y})";
    }
}
