namespace Eco.Gameplay.Rooms
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Properties;
    using Eco.Core.Utils;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;

    /// <summary>The rooms of the world; every position outside a room lies in the one outdoors room.</summary>
    public class RoomData : Singleton<RoomData>, IServerPlugin
    {
        readonly List<Room> rooms = new List<Room>();

        /// <summary>Raised with a room whose housing value changed.</summary>
        public static ThreadSafeAction<Room> OnRoomValueChanged { get; } = new ThreadSafeAction<Room>();

        public Room Outdoors { get; } = new Room(new RoomStats());

        public RoomData() { OnRoomValueChanged.Add(room => room.FirePropertyChanged(nameof(Room.StatusBarDisplay))); }

        public string GetStatus() => Localizer.Do($"{this.rooms.Count} rooms");
        public string GetCategory() => Localizer.DoStr("World");

        /// <summary>Adds a room of the empty blocks, walled by blocks of the tiers given (count per tier).</summary>
        public Room AddRoom(IEnumerable<Vector3i> emptySpace, IDictionary<int, int> wallTierComposition)
        {
            var room = new Room(new RoomStats { EmptySpace = emptySpace.ToList(), WallTierComposition = wallTierComposition });
            lock (this.rooms) this.rooms.Add(room);
            return room;
        }

        public Room GetRoom(Vector3i position) { lock (this.rooms) return this.rooms.FirstOrDefault(room => room.RoomStats.EmptySpace.Contains(position)) ?? this.Outdoors; }
    }
}
