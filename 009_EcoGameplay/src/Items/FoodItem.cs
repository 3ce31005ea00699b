namespace Eco.Gameplay.Items
{
    using Eco.Shared.Time;
    using Eco.Simulation.Time;
    using Newtonsoft.Json;

    /// <summary>Food: each stack keeps its own <see cref="SpoilageTime"/>, and the spoilage plugin turns spoiled stacks into spoiled food.</summary>
    public abstract class FoodItem : Item
    {
        protected FoodItem() => this.SpoilageTime = new SpoilageTime(WorldTime.Seconds, TimeUtil.DaysToSeconds(this.ShelfLifeDays));

        /// <summary>How long the food keeps, in days, before the shelf-life multiplier.</summary>
        [JsonIgnore] public virtual float ShelfLifeDays => 4;

        public SpoilageTime SpoilageTime { get; set; }
    }
}
