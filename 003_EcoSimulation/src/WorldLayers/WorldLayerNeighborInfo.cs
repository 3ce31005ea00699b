namespace Eco.Simulation.WorldLayers
{
    using Eco.Shared.Math;

    /// <summary>A layer's values around an area: the averages over the four areas of the same size beside it.</summary>
    public class WorldLayerNeighborInfo
    {
        public WorldLayer Layer { get; }
        public WorldArea Area { get; }

        /// <summary>The averages north, east, south and west of the area (z up, x right).</summary>
        public float[] Values { get; }

        public WorldLayerNeighborInfo(WorldArea area, WorldLayer layer, bool lastTick)
        {
            this.Layer = layer;
            this.Area = area;
            this.Values = new[] { new Vector2i(0, 1), new Vector2i(1, 0), new Vector2i(0, -1), new Vector2i(-1, 0) }.Select(dir =>
            {
                var beside = new WorldArea(new Vector2i(area.Start.x + dir.x * area.Size.x, area.Start.y + dir.y * area.Size.y), area.Size);
                return lastTick ? layer.AverageOverBoundaryAlignedWorldAreaLastTick(beside) : layer.AverageOverBoundaryAlignedWorldArea(beside);
            }).ToArray();
        }
    }
}
