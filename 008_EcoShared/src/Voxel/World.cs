namespace Eco.Shared.Voxel
{
    using System;
    using Eco.Shared.Math;

    /// <summary>The size of the voxel world and its wrap-around geometry: x and z wrap, y does not.</summary>
    public static class World
    {
        /// <summary>The number of blocks along each axis.</summary>
        public static Vector3i VoxelSize { get; private set; }

        /// <summary>Sets the world's size.</summary>
        public static void Initialize(Vector3i voxelSize) => VoxelSize = voxelSize;

        /// <summary>The same position with x and z wrapped into the world.</summary>
        public static Vector3i GetWrappedWorldPosition(Vector3i pos) => new Vector3i(Wrap(pos.x, VoxelSize.x), pos.y, Wrap(pos.z, VoxelSize.z));

        /// <summary>The same column with x and z wrapped into the world.</summary>
        public static Vector2i GetWrappedWorldPosition(Vector2i column) => new Vector2i(Wrap(column.x, VoxelSize.x), Wrap(column.y, VoxelSize.z));

        /// <summary>The straight distance between two positions along the shorter way round the world.</summary>
        public static float WrappedDistance(Vector3i a, Vector3i b)
        {
            var dx = WrappedDelta(a.x, b.x, VoxelSize.x);
            var dz = WrappedDelta(a.z, b.z, VoxelSize.z);
            var dy = b.y - a.y;
            return (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>The size over which x and z wrap.</summary>
        public static Vector3i WrappedVoxelSize => VoxelSize;

        /// <summary>The same point with x and z wrapped into the world.</summary>
        public static System.Numerics.Vector3 GetWrappedWorldPosition(System.Numerics.Vector3 pos) => new System.Numerics.Vector3(Wrap(pos.X, VoxelSize.x), pos.Y, Wrap(pos.Z, VoxelSize.z));

        /// <summary>The straight distance between two points along the shorter way round the world.</summary>
        public static float WrappedDistance(System.Numerics.Vector3 a, System.Numerics.Vector3 b) => (float)System.Math.Sqrt(WrappedDistanceSq(a, b));

        /// <summary>The square of <see cref="WrappedDistance(System.Numerics.Vector3, System.Numerics.Vector3)"/>.</summary>
        public static float WrappedDistanceSq(System.Numerics.Vector3 a, System.Numerics.Vector3 b) => (ClosestWrappedLocation(a, b) - a).LengthSquared();

        /// <summary>The copy of <paramref name="to"/>, shifted by whole world sizes in x and z, that lies nearest to <paramref name="from"/>; it may lie outside the world.</summary>
        public static System.Numerics.Vector3 ClosestWrappedLocation(System.Numerics.Vector3 from, System.Numerics.Vector3 to) =>
            new System.Numerics.Vector3(from.X + WrappedDelta(from.X, to.X, VoxelSize.x), to.Y, from.Z + WrappedDelta(from.Z, to.Z, VoxelSize.z));

        static float Wrap(float value, int size) => size <= 0 ? value : ((value % size) + size) % size;

        static float WrappedDelta(float a, float b, int size)
        {
            var d = Wrap(b - a, size);
            return d > size / 2f ? d - size : d;
        }

        static int Wrap(int value, int size) => size <= 0 ? value : ((value % size) + size) % size;

        static int WrappedDelta(int a, int b, int size)
        {
            var d = Wrap(b - a, size);
            return d > size / 2 ? d - size : d;
        }
    }
}
