namespace Eco.Shared.Math
{
    using System;
    using VoxelWorld = Eco.Shared.Voxel.World;

    /// <summary>A block position with x and z wrapped into the world; y may lie above or below it.</summary>
    public readonly struct WrappedPosition3i : IEquatable<WrappedPosition3i>
    {
        public readonly int X;
        public readonly int Y;
        public readonly int Z;

        /// <summary>Wraps x and z into the world.</summary>
        public WrappedPosition3i(int x, int y, int z)
        {
            var wrapped = VoxelWorld.GetWrappedWorldPosition(new Vector3i(x, y, z));
            this.X = wrapped.x;
            this.Y = y;
            this.Z = wrapped.z;
        }

        /// <summary>This position moved up by dy.</summary>
        public WrappedPosition3i AddY(int dy) => new WrappedPosition3i(this.X, this.Y + dy, this.Z);

        /// <summary>The position below.</summary>
        public WrappedPosition3i DecrementY() => this.AddY(-1);

        /// <summary>The same position as a <see cref="WorldPosition3i"/>; fails outside the world's height.</summary>
        public bool TryPack(out WorldPosition3i result) => WorldPosition3i.TryCreate((Vector3i)this, out result);

        /// <summary>This position minus another, along the shorter way round the world.</summary>
        public Vector3i WrappedDifference(WrappedPosition3i other) => Difference(this.X - other.X, this.Y - other.Y, this.Z - other.Z);

        /// <summary>A raw difference with x and z taken along the shorter way round the world.</summary>
        internal static Vector3i Difference(int dx, int dy, int dz)
        {
            var size = VoxelWorld.VoxelSize;
            return new Vector3i(Shortest(dx, size.x), dy, Shortest(dz, size.z));
        }

        static int Shortest(int d, int size)
        {
            if (size <= 0) return d;
            d = ((d % size) + size) % size;
            return d > size / 2 ? d - size : d;
        }

        public static WrappedPosition3i operator +(WrappedPosition3i a, WrappedPosition3i b) => new WrappedPosition3i(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static WrappedPosition3i operator +(WrappedPosition3i a, Vector3i b) => new WrappedPosition3i(a.X + b.x, a.Y + b.y, a.Z + b.z);
        public static explicit operator WorldPosition3i(WrappedPosition3i pos) => pos.TryPack(out var packed) ? packed : WorldPosition3i.Invalid;
        public static explicit operator Vector3i(WrappedPosition3i pos) => new Vector3i(pos.X, pos.Y, pos.Z);
        public static explicit operator WrappedPosition3i(System.Numerics.Vector3 pos) => (Vector3i)pos;
        public static implicit operator WrappedPosition3i(Vector3i pos) => new WrappedPosition3i(pos.x, pos.y, pos.z);

        public static bool operator ==(WrappedPosition3i a, WrappedPosition3i b) => a.Equals(b);
        public static bool operator !=(WrappedPosition3i a, WrappedPosition3i b) => !a.Equals(b);
        public bool Equals(WrappedPosition3i other) => this.X == other.X && this.Y == other.Y && this.Z == other.Z;
        public override bool Equals(object obj) => obj is WrappedPosition3i other && this.Equals(other);
        public override int GetHashCode() => (((this.X * 397) ^ this.Y) * 397) ^ this.Z;
        public override string ToString() => $"({this.X}, {this.Y}, {this.Z})";
    }
}
