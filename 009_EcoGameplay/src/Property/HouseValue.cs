namespace Eco.Gameplay.Property
{
    using Eco.Core.Properties;
    using Eco.Core.Utils;
    using Eco.Shared.Utils;

    /// <summary>A deed's housing value as last worked out: XP per day, its tooltip and summary, the value per room colour.</summary>
    public class HouseValue
    {
        public float HousingSkillRate { get; set; }
        public string HousingDesc { get; set; }
        public ThreadSafeDictionary<Color, float> RoomSums { get; set; } = new ThreadSafeDictionary<Color, float>();
        /// <summary>From 0 to 1: how far the value is along the scale shown to the player.</summary>
        public float Scale { get; set; }
        public string Summary { get; set; }

        /// <summary>Tells watchers the value changed.</summary>
        public void OnChanged() => this.FirePropertyChanged(nameof(this.HousingSkillRate));
    }
}
