namespace Eco.Gameplay.Players
{
    using System.Numerics;
    using Eco.Shared.Math;

    public static class PlayerExtensions
    {
        /// <summary>Where the player stands.</summary>
        public static Vector3 RawPos(this Player player) => player.User.Position;

        /// <summary>The block the player stands in.</summary>
        public static Vector3i WorldPosInt(this Player player) => (Vector3i)player.User.Position;
    }
}
