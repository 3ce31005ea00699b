/*
 * Vector3i holds integer block coordinates with value equality across all three axes. A float
 * point becomes the block that holds it by flooring each axis, and a block converts back to a
 * float vector implicitly. WorldPosition3iOrInvalid passes the coordinates to
 * WorldPosition3i.TryCreate, which wraps x and z into the world and rejects any y outside its
 * height.
 */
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

        /// <summary>
        /// Each read builds a fresh value, so nothing can alter these shared directions.
        /// </summary>
        public static Vector3i Zero => new Vector3i(0, 0, 0);
        public static Vector3i Up => new Vector3i(0, 1, 0);
        public static Vector3i Down => new Vector3i(0, -1, 0);
        public static Vector3i Left => new Vector3i(-1, 0, 0);
        public static Vector3i Right => new Vector3i(1, 0, 0);
        /// <summary>
        /// Forward points along +z and Back along -z, matching the +Z forward axis used for facing.
        /// </summary>
        public static Vector3i Forward => new Vector3i(0, 0, 1);
        public static Vector3i Back => new Vector3i(0, 0, -1);

        public int X => this.x;
        public int Y => this.y;
        public int Z => this.z;

        /// <summary>The column: x and z.</summary>
        public Vector2i XZ => new Vector2i(this.x, this.z);

        /// <summary>This vector with another y.</summary>
        public Vector3i WithY(int y) => new Vector3i(this.x, y, this.z);

        /// <summary>The direction of this vector, of length 1 (zero stays zero).</summary>
        public System.Numerics.Vector3 Normalized => this == Zero ? System.Numerics.Vector3.Zero : System.Numerics.Vector3.Normalize(this);

        /// <summary>This position inside the world, or <see cref="WorldPosition3i.Invalid"/> above or below it.</summary>
        public WorldPosition3i WorldPosition3iOrInvalid() => WorldPosition3i.TryCreate(this, out var pos) ? pos : WorldPosition3i.Invalid;

        public static Vector3i operator +(Vector3i a, Vector3i b) => new Vector3i(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3i operator -(Vector3i a, Vector3i b) => new Vector3i(a.x - b.x, a.y - b.y, a.z - b.z);
        /// <summary>
        /// Scales every axis, e.g. (1, -2, 3) * 2 gives (2, -4, 6).
        /// </summary>
        public static Vector3i operator *(Vector3i a, int f) => new Vector3i(a.x * f, a.y * f, a.z * f);
        /// <summary>
        /// The operators defer to Equals, so ==, Equals and hashing always agree.
        /// </summary>
        public static bool operator ==(Vector3i a, Vector3i b) => a.Equals(b);
        public static bool operator !=(Vector3i a, Vector3i b) => !a.Equals(b);
        /// <summary>
        /// Normalized relies on this conversion to pass the struct straight to Vector3.Normalize.
        /// </summary>
        public static implicit operator System.Numerics.Vector3(Vector3i v) => new System.Numerics.Vector3(v.x, v.y, v.z);

        /// <summary>The block holding a point.</summary>
        public static explicit operator Vector3i(System.Numerics.Vector3 v) => new Vector3i((int)System.Math.Floor(v.X), (int)System.Math.Floor(v.Y), (int)System.Math.Floor(v.Z));

        public bool Equals(Vector3i other) => this.x == other.x && this.y == other.y && this.z == other.z;
        public override bool Equals(object obj) => obj is Vector3i other && this.Equals(other);
        /// <summary>
        /// Multiplying by 397 before each xor keeps swapped axes apart, e.g. (1, 2, 0) hashes to
        /// 158403 but (2, 1, 0) to 315615.
        /// </summary>
        public override int GetHashCode() => (((this.x * 397) ^ this.y) * 397) ^ this.z;
        public override string ToString() => $"({this.x}, {this.y}, {this.z})";
    }
}
