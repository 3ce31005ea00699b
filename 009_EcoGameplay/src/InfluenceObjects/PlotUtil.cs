namespace Eco.Gameplay.InfluenceObjects
{
    using Eco.Shared.Math;

    public static class PlotUtil
    {
        /// <summary>The plot corner nearest to the world position (x, z).</summary>
        public static Vector2i NearestPlotPosInWorld(Vector2i worldPos) =>
            new Vector2i((int)System.Math.Round(worldPos.x / (double)PlotPos.Size) * PlotPos.Size, (int)System.Math.Round(worldPos.y / (double)PlotPos.Size) * PlotPos.Size);
    }
}
