namespace Eco.Gameplay.Rooms
{
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>An enclosed space; the open air counts as one room without walls.</summary>
    public class Room
    {
        public Room(RoomStats stats) { this.RoomStats = stats; }

        public RoomStats RoomStats { get; }

        /// <summary>The room's line in the player's status bar.</summary>
        public LocString StatusBarDisplay => this.RoomStats.WallTierComposition.Count == 0
            ? Localizer.DoStr("Outdoors")
            : Localizer.Do($"Room: {this.RoomStats.EmptySpace.Count} blocks, value {Text.Num(this.RoomStats.CachedValue)}");
    }
}
