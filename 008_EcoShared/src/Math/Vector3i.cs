namespace Eco.Shared.Math
{
    using System;

    /// <summary>A block position in the world.</summary>
    public struct Vector3i : IEquatable<Vector3i>
    {
        public int x;
        public int y;
        public int z;

        public Vector3i(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }

        public bool Equals(Vector3i other) => this.x == other.x && this.y == other.y && this.z == other.z;
        public override bool Equals(object obj) => obj is Vector3i other && this.Equals(other);
        public override int GetHashCode() => (((this.x * 397) ^ this.y) * 397) ^ this.z;
        public override string ToString() => $"({this.x}, {this.y}, {this.z})";
    }
}
