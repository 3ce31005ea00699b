namespace Eco.Gameplay.Housing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>What a piece of furniture adds to the room it stands in.</summary>
    public class HousingValue
    {
        /// <summary>The kind of room furniture makes; general furniture counts for every kind, industrial objects spoil a room.</summary>
        public enum RoomCategory
        {
            [LocDisplayName("General")] General,
            [LocDisplayName("Living Room")] LivingRoom,
            [LocDisplayName("Bedroom")] Bedroom,
            [LocDisplayName("Kitchen")] Kitchen,
            [LocDisplayName("Bathroom")] Bathroom,
            [LocDisplayName("Industrial")] Industrial,
        }

        /// <summary>The colour of each room category, as hex.</summary>
        public static Dictionary<RoomCategory, string> ColorMap { get; } = new Dictionary<RoomCategory, string>
        {
            [RoomCategory.General] = "#A0A0A0", [RoomCategory.LivingRoom] = "#E0A040", [RoomCategory.Bedroom] = "#6080E0",
            [RoomCategory.Kitchen] = "#E06040", [RoomCategory.Bathroom] = "#40C0C0", [RoomCategory.Industrial] = "#606060",
        };

        /// <summary>The categories a room can score in.</summary>
        public static IEnumerable<RoomCategory> HousingPointCategories { get; } =
            Enum.GetValues(typeof(RoomCategory)).Cast<RoomCategory>().Where(c => c != RoomCategory.General && c != RoomCategory.Industrial).ToArray();

        public static Color GetColor(RoomCategory category) => new Color(ColorMap[category]);

        public RoomCategory Category { get; set; }
        public float Val { get; set; }
        /// <summary>Furniture of the same type for this limit is worth less with each further copy in a room.</summary>
        public Type TypeForRoomLimit { get; set; }
        /// <summary>The share each further copy keeps of the one before.</summary>
        public float DiminishingReturnPercent { get; set; } = 0.5f;
    }
}
