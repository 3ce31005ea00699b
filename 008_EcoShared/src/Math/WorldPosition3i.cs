namespace Eco.Shared.Math
{
    using System;
    using System.Collections.Generic;
    using VoxelWorld = Eco.Shared.Voxel.World;

    /// <summary>
    /// A block position inside the world: x and z wrapped into the world, y within its height.
    /// <see cref="Invalid"/> stands for no position.
    /// </summary>
    public readonly struct WorldPosition3i : IEquatable<WorldPosition3i>
    {
        /// <summary>No position.</summary>
        public static readonly WorldPosition3i Invalid = new WorldPosition3i(-1, -1, -1);

        public readonly int X;
        public readonly int Y;
        public readonly int Z;

        WorldPosition3i(int x, int y, int z) { this.X = x; this.Y = y; this.Z = z; }

        /// <summary>Whether this is a position in the world.</summary>
        public bool IsValid => this.Y >= 0;

        /// <summary>A position from coordinates whose x and z are already inside the world.</summary>
        public static WorldPosition3i FromWrapped(int x, int y, int z) => new WorldPosition3i(x, y, z);

        /// <summary>Wraps x and z into the world; fails when y lies outside the world's height.</summary>
        public static bool TryCreate(Vector3i pos, out WorldPosition3i result)
        {
            if (pos.y < 0 || pos.y >= VoxelWorld.VoxelSize.y)
            {
                result = Invalid;
                return false;
            }
            var wrapped = VoxelWorld.GetWrappedWorldPosition(pos);
            result = new WorldPosition3i(wrapped.x, wrapped.y, wrapped.z);
            return true;
        }

        /// <summary>The block holding a point; fails when it lies outside the world's height.</summary>
        public static bool TryCreate(System.Numerics.Vector3 pos, out WorldPosition3i result) => TryCreate((Vector3i)pos, out result);

        /// <summary>The straight distance between two positions along the shorter way round the world.</summary>
        public static float Distance(WorldPosition3i a, WorldPosition3i b) => VoxelWorld.WrappedDistance((Vector3i)a, (Vector3i)b);

        /// <summary>Every column of the world at height y.</summary>
        public static IEnumerable<WorldPosition3i> WorldXZIter(int y = 0)
        {
            var size = VoxelWorld.VoxelSize;
            for (var x = 0; x < size.x; x++)
                for (var z = 0; z < size.z; z++)
                    yield return new WorldPosition3i(x, y, z);
        }

        /// <summary>This position moved up by dy; fails when that leaves the world's height, and for <see cref="Invalid"/>.</summary>
        public bool TryAddY(int dy, out WorldPosition3i result)
        {
            var y = this.Y + dy;
            result = this.IsValid && y >= 0 && y < VoxelWorld.VoxelSize.y ? new WorldPosition3i(this.X, y, this.Z) : Invalid;
            return result.IsValid;
        }

        /// <summary>The same column at height y, or <see cref="Invalid"/> outside the world's height.</summary>
        public WorldPosition3i X_Z(int y) => y >= 0 && y < VoxelWorld.VoxelSize.y ? new WorldPosition3i(this.X, y, this.Z) : Invalid;

        /// <summary>This position minus another, along the shorter way round the world.</summary>
        public Vector3i WrappedDifference(WorldPosition3i other) => WrappedPosition3i.Difference(this.X - other.X, this.Y - other.Y, this.Z - other.Z);

        /// <summary>The eight columns around this one at the same height (north is +z, east is +x).</summary>
        public void XZFullNeighbors(out WorldPosition3i n, out WorldPosition3i ne, out WorldPosition3i e, out WorldPosition3i se, out WorldPosition3i s, out WorldPosition3i sw, out WorldPosition3i w, out WorldPosition3i nw)
        {
            n = this.Offset(0, 1); ne = this.Offset(1, 1); e = this.Offset(1, 0); se = this.Offset(1, -1);
            s = this.Offset(0, -1); sw = this.Offset(-1, -1); w = this.Offset(-1, 0); nw = this.Offset(-1, 1);
        }

        /// <summary>The columns two steps north, east, south and west at the same height.</summary>
        public void XZJumpNeighbors(out WorldPosition3i n2, out WorldPosition3i e2, out WorldPosition3i s2, out WorldPosition3i w2)
        {
            n2 = this.Offset(0, 2); e2 = this.Offset(2, 0); s2 = this.Offset(0, -2); w2 = this.Offset(-2, 0);
        }

        /// <summary>The four columns north, east, south and west at the same height.</summary>
        public IEnumerable<WorldPosition3i> XZNeighbors()
        {
            yield return this.Offset(0, 1);
            yield return this.Offset(1, 0);
            yield return this.Offset(0, -1);
            yield return this.Offset(-1, 0);
        }

        /// <summary>The columns at this height in square rings of growing size around this one, up to radius r.</summary>
        public IEnumerable<WorldPosition3i> SpiralOutXZIter(int r)
        {
            yield return this;
            for (var ring = 1; ring <= r; ring++)
                for (var dx = -ring; dx <= ring; dx++)
                    for (var dz = -ring; dz <= ring; dz++)
                        if (System.Math.Abs(dx) == ring || System.Math.Abs(dz) == ring)
                            yield return this.Offset(dx, dz);
        }

        WorldPosition3i Offset(int dx, int dz)
        {
            var wrapped = VoxelWorld.GetWrappedWorldPosition(new Vector3i(this.X + dx, this.Y, this.Z + dz));
            return new WorldPosition3i(wrapped.x, this.Y, wrapped.z);
        }

        public static implicit operator WrappedPosition3i(WorldPosition3i pos) => new WrappedPosition3i(pos.X, pos.Y, pos.Z);
        public static explicit operator WrappedWorldPosition3i(WorldPosition3i pos) => new WrappedWorldPosition3i(pos.X, pos.Y, pos.Z);
        public static explicit operator Vector3i(WorldPosition3i pos) => new Vector3i(pos.X, pos.Y, pos.Z);
        public static implicit operator System.Numerics.Vector3(WorldPosition3i pos) => new System.Numerics.Vector3(pos.X, pos.Y, pos.Z);

        public static bool operator ==(WorldPosition3i a, WorldPosition3i b) => a.Equals(b);
        public static bool operator !=(WorldPosition3i a, WorldPosition3i b) => !a.Equals(b);
        public bool Equals(WorldPosition3i other) => this.X == other.X && this.Y == other.Y && this.Z == other.Z;
        public override bool Equals(object obj) => obj is WorldPosition3i other && this.Equals(other);
        public override int GetHashCode() => (((this.X * 397) ^ this.Y) * 397) ^ this.Z;
        public override string ToString() => this.IsValid ? $"({this.X}, {this.Y}, {this.Z})" : "Invalid";
    }
}
