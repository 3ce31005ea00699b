namespace Eco.World
{
    using System;
    using System.Collections.Generic;
    using Eco.Core.Plugins;
    using Eco.Core.Utils;
    using Eco.Shared.Math;
    using Eco.World.Blocks;
    using Eco.World.Serializers;
    using VoxelWorld = Eco.Shared.Voxel.World;

    /// <summary>
    /// The block world that every part reads and writes: a grid of <see cref="VoxelSize"/> blocks that wraps in x and z.
    /// Positions above or below the world hold <see cref="Block.Empty"/>.
    /// </summary>
    public static class World
    {
        /// <summary>The storage key of the saved world: the type name, under which a newly made world is first saved.</summary>
        public const string StorageKey = nameof(WorldData);

        static WorldData data;
        static readonly List<Block> palette = new List<Block>();
        static readonly object sync = new object();
        static readonly System.Collections.Concurrent.ConcurrentDictionary<Vector3i, WorldChunk> chunks = new System.Collections.Concurrent.ConcurrentDictionary<Vector3i, WorldChunk>();

        /// <summary>Called with the position of every block that changes.</summary>
        public static ThreadSafeAction<WrappedWorldPosition3i> OnBlockChanged { get; } = new ThreadSafeAction<WrappedWorldPosition3i>();

        /// <summary>The height of the highest block that is not empty in each column (x, z); -1 for an empty column.</summary>
        public static Array2D<int> MaxYCache { get; private set; }

        /// <summary>The water surface in each column (x, z): the height of its highest water block; 0 for a column without water.</summary>
        public static Array2D<int> MaxWaterHeight { get; private set; }

        /// <summary>The edge length, in blocks, of the cubes the world is counted in.</summary>
        public const int ChunkSize = 10;

        /// <summary>The number of chunks the world holds; 0 when there is no world.</summary>
        public static int ChunksCount => data == null ? 0 : Chunks(VoxelSize.x) * Chunks(VoxelSize.y) * Chunks(VoxelSize.z);

        static int Chunks(int blocks) => (blocks + ChunkSize - 1) / ChunkSize;

        /// <summary>The world's size in blocks.</summary>
        public static Vector3i VoxelSize => VoxelWorld.VoxelSize;

        /// <summary>Whether a world has been generated or loaded.</summary>
        public static bool Exists => data != null;

        /// <summary>Replaces the world with an empty one of the given size.</summary>
        public static void Initialize(Vector3i size) => Use(new WorldData { Size = size, Palette = { typeof(EmptyBlock).FullName }, Blocks = new byte[size.x * size.y * size.z] });

        /// <summary>Loads the saved world; false when none is saved.</summary>
        public static bool Load()
        {
            if (!StorageManager.Exists(StorageKey)) return false;
            Use(StorageManager.LoadOrCreate<WorldData>(StorageKey));
            return true;
        }

        /// <summary>Marks the world to be written at the next save.</summary>
        public static void Save()
        {
            if (data != null) StorageManager.Obj.MarkDirty(data);
        }

        /// <summary>The block at a position; x and z wrap around.</summary>
        public static Block GetBlock(Vector3i pos)
        {
            var index = IndexOf(pos);
            return index < 0 ? Block.Empty : palette[data.Blocks[index]];
        }

        /// <inheritdoc cref="GetBlock(Vector3i)"/>
        public static Block GetBlock(WrappedPosition3i pos) => GetBlock((Vector3i)pos);

        /// <inheritdoc cref="GetBlock(Vector3i)"/>
        public static Block GetBlock(WrappedWorldPosition3i pos) => GetBlock((Vector3i)pos);

        /// <summary>Whether a point lies within the world's height.</summary>
        public static bool IsLegalVerticalPosition(System.Numerics.Vector3 pos) => pos.Y >= 0 && pos.Y < VoxelSize.y;

        /// <summary>The highest block that is not empty in the column of <paramref name="pos"/>, or <see cref="WorldPosition3i.Invalid"/> for an empty column.</summary>
        public static WorldPosition3i MaxYPos(WorldPosition3i pos) => pos.X_Z(MaxYCache[pos]);

        /// <summary>The height of the highest solid block in a column; -1 when it has none.</summary>
        public static int GetTopSolidBlockY(Vector2i column) => GetTopGroundPos(column).y;

        /// <summary>The water surface of a column (see <see cref="MaxWaterHeight"/>); x and z wrap around.</summary>
        public static int GetWaterHeight(Vector2i column) => MaxWaterHeight[VoxelWorld.GetWrappedWorldPosition(column.X_Z(0)).XZ];

        /// <summary>Whether a position is the highest solid block of its column.</summary>
        public static bool IsTopGround(Vector3i pos) => pos.y >= 0 && pos.y == GetTopSolidBlockY(pos.XZ);

        /// <summary>Whether a position lies below the water surface of its column.</summary>
        public static bool IsUnderwater(WorldPosition3i pos) => pos.Y < MaxWaterHeight[pos];

        /// <summary>Places a block of the given type; returns false outside the world's height.</summary>
        public static bool SetBlock(Type blockType, Vector3i pos)
        {
            var index = IndexOf(pos);
            if (index < 0) return false;
            // Also under the record's own lock, which a save takes while it writes the world.
            lock (sync) lock (data)
            {
                var typeIndex = data.Palette.IndexOf(blockType.FullName);
                if (typeIndex < 0)
                {
                    data.Palette.Add(blockType.FullName);
                    palette.Add((Block)Activator.CreateInstance(blockType));
                    typeIndex = data.Palette.Count - 1;
                }
                if (data.Blocks[index] == typeIndex) return true;
                data.Blocks[index] = (byte)typeIndex;
                var column = VoxelWorld.GetWrappedWorldPosition(pos).XZ;
                if (!(palette[typeIndex] is EmptyBlock)) MaxYCache[column] = System.Math.Max(MaxYCache[column], pos.y);
                else if (MaxYCache[column] == pos.y) MaxYCache[column] = GetTopPos(column).y;
                if (palette[typeIndex].IsWater()) MaxWaterHeight[column] = System.Math.Max(MaxWaterHeight[column], pos.y);
                else if (MaxWaterHeight[column] == pos.y) MaxWaterHeight[column] = GetWaterSurface(column);
            }
            GetChunkWorld(pos).LastUpdated = DateTime.Now;
            WrappedWorldPosition3i.TryCreate(pos, out var changed);
            OnBlockChanged.Invoke(changed);
            return true;
        }

        /// <summary>Empties the position.</summary>
        public static bool DeleteBlock(Vector3i pos) => SetBlock(typeof(EmptyBlock), pos);

        /// <summary>The height of the highest block that is not empty in a column; -1 when the column is empty.</summary>
        public static int GetTopBlockY(Vector2i column) => GetTopPos(column).y;

        /// <summary>The highest block that is not empty in a column, or empty when the column is.</summary>
        public static Block GetTopBlock(Vector2i column) => GetBlock(GetTopPos(column));

        /// <summary>The position of the highest block that is not empty in a column; y is -1 when the column is empty.</summary>
        public static Vector3i GetTopPos(Vector2i column)
        {
            for (var y = VoxelSize.y - 1; y >= 0; y--)
                if (!(GetBlock(new Vector3i(column.x, y, column.y)) is EmptyBlock)) return new Vector3i(column.x, y, column.y);
            return new Vector3i(column.x, -1, column.y);
        }

        /// <summary>The position of the highest solid block in a column; y is -1 when the column has none.</summary>
        public static Vector3i GetTopGroundPos(Vector2i column)
        {
            for (var y = System.Math.Min(MaxYCache?[VoxelWorld.GetWrappedWorldPosition(column.X_Z(0)).XZ] ?? -1, VoxelSize.y - 1); y >= 0; y--)
                if (GetBlock(new Vector3i(column.x, y, column.y)).Is<Solid>()) return new Vector3i(column.x, y, column.y);
            return new Vector3i(column.x, -1, column.y);
        }

        /// <summary>The chunk holding a position; null above or below the world.</summary>
        public static WorldChunk GetChunkWorld(Vector3i pos)
        {
            if (IndexOf(pos) < 0) return null;
            var wrapped = VoxelWorld.GetWrappedWorldPosition(pos);
            return chunks.GetOrAdd(new Vector3i(wrapped.x / ChunkSize, wrapped.y / ChunkSize, wrapped.z / ChunkSize), _ => new WorldChunk());
        }

        /// <summary>Makes a saved world the current one.</summary>
        public static void Use(WorldData loaded)
        {
            lock (sync)
            {
                VoxelWorld.Initialize(loaded.Size);
                palette.Clear();
                foreach (var name in loaded.Palette) palette.Add(BlockMigrationSerializer<Block>.Deserialize(name));
                data = loaded;
                MaxYCache = new Array2D<int>(new Vector2i(loaded.Size.x, loaded.Size.z));
                MaxWaterHeight = new Array2D<int>(new Vector2i(loaded.Size.x, loaded.Size.z));
                for (var x = 0; x < loaded.Size.x; x++)
                    for (var z = 0; z < loaded.Size.z; z++)
                    {
                        MaxYCache[x, z] = GetTopPos(new Vector2i(x, z)).y;
                        MaxWaterHeight[x, z] = GetWaterSurface(new Vector2i(x, z));
                    }
            }
        }

        static int GetWaterSurface(Vector2i column)
        {
            for (var y = VoxelSize.y - 1; y >= 0; y--)
                if (GetBlock(new Vector3i(column.x, y, column.y)).IsWater()) return y;
            return 0;
        }

        static int IndexOf(Vector3i pos)
        {
            if (data == null || pos.y < 0 || pos.y >= data.Size.y) return -1;
            var wrapped = VoxelWorld.GetWrappedWorldPosition(pos);
            return (wrapped.y * data.Size.z + wrapped.z) * data.Size.x + wrapped.x;
        }
    }
}
