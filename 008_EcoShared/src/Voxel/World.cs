namespace Eco.Shared.Voxel
{
    using System;
    using Eco.Shared.Math;

    /// <summary>The size of the voxel world and its wrap-around geometry: x and z wrap, y does not.</summary>
    public static class World
    {
        /// <summary>The number of blocks along each axis.</summary>
        public static Vector3i VoxelSize { get; private set; }

        /// <summary>The size of the space that wraps: the world's size (x and z wrap; y is the height).</summary>
        public static Vector3i WrappedVoxelSize => VoxelSize;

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

        static int Wrap(int value, int size) => size <= 0 ? value : ((value % size) + size) % size;

        static int WrappedDelta(int a, int b, int size)
        {
            var d = Wrap(b - a, size);
            return d > size / 2 ? d - size : d;
        }
    }
}
