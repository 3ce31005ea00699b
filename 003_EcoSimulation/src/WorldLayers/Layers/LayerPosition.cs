/*
 * Pairs a cell on a layer's grid with the number of world voxels one entry covers, so a position
 * carries its own resolution. FromWorldPosition turns world coordinates into a cell by dividing
 * them by voxelsPerEntry.
 */
namespace Eco.Simulation.WorldLayers.Layers
{
    using System.Collections.Concurrent;
    using System.Numerics;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using Eco.Simulation.WorldLayers.Components;
    using Eco.World;
    using Eco.World.Blocks;
    using NetFabric.Hyperlinq;

    public struct LayerPosition
    {
        public Vector2i Position;

        public int VoxelsPerEntry;

        public LayerPosition(int x, int y, int voxelsPerEntry) : this(new Vector2i(x, y), voxelsPerEntry)
        {
        }

        public LayerPosition(Vector2i position, int voxelsPerEntry)
        {
            this.Position = position;
            this.VoxelsPerEntry = voxelsPerEntry;
        }

        public static LayerPosition FromWorldPosition(Vector2i worldPosition, int voxelsPerEntry)
        {
            // For example, with voxelsPerEntry 20 the world position (45, 39) maps to cell (2, 1).
            return new LayerPosition(worldPosition / voxelsPerEntry, voxelsPerEntry);
        }
    }
}
