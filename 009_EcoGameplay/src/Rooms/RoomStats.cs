namespace Eco.Gameplay.Rooms
{
    using System.Collections.Generic;
    using Eco.Shared.Math;

    /// <summary>What a room is made of: its empty blocks and the tiers of its wall blocks.</summary>
    public class RoomStats
    {
        /// <summary>The room's housing value, as last worked out.</summary>
        public float CachedValue { get; set; }
        public List<Vector3i> EmptySpace { get; set; } = new List<Vector3i>();
        /// <summary>The number of wall blocks of each tier.</summary>
        public IDictionary<int, int> WallTierComposition { get; set; } = new Dictionary<int, int>();
    }
}
