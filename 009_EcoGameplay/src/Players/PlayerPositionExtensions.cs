namespace Eco.Gameplay.Players
{
    using Eco.Shared.Math;

    public static class PlayerPositionExtensions
    {
        /// <summary>The plot the player stands on.</summary>
        public static PlotPos PlotPos(this Player player) => player.WorldPosXZi().ToPlotPos();

        /// <summary>The block column (x, z) the player stands in.</summary>
        public static Vector2i WorldPosXZi(this Player player) => player.User.Position.XZi();
    }
}
