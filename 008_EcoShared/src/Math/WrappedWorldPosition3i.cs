namespace Eco.Shared.Math
{
    using System;

    /// <summary>A block position inside the world, x and z wrapped, as the world reports changed blocks.</summary>
    public readonly struct WrappedWorldPosition3i : IEquatable<WrappedWorldPosition3i>
    {
        public readonly int X;
        public readonly int Y;
        public readonly int Z;

        internal WrappedWorldPosition3i(int x, int y, int z) { this.X = x; this.Y = y; this.Z = z; }

        /// <summary>The column of this position.</summary>
        public Vector2i XZ() => new Vector2i(this.X, this.Z);

        /// <summary>Wraps x and z into the world; fails when y lies outside the world's height.</summary>
        public static bool TryCreate(Vector3i pos, out WrappedWorldPosition3i result)
        {
            var ok = WorldPosition3i.TryCreate(pos, out var packed);
            result = (WrappedWorldPosition3i)packed;
            return ok;
        }

        public static explicit operator WorldPosition3i(WrappedWorldPosition3i pos) => WorldPosition3i.FromWrapped(pos.X, pos.Y, pos.Z);
        public static implicit operator WrappedPosition3i(WrappedWorldPosition3i pos) => new WrappedPosition3i(pos.X, pos.Y, pos.Z);
        public static implicit operator Vector3i(WrappedWorldPosition3i pos) => new Vector3i(pos.X, pos.Y, pos.Z);

        public bool Equals(WrappedWorldPosition3i other) => this.X == other.X && this.Y == other.Y && this.Z == other.Z;
        public override bool Equals(object obj) => obj is WrappedWorldPosition3i other && this.Equals(other);
        public override int GetHashCode() => (((this.X * 397) ^ this.Y) * 397) ^ this.Z;
        public override string ToString() => $"({this.X}, {this.Y}, {this.Z})";
    }
}
