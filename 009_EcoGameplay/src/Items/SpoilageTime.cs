namespace Eco.Gameplay.Items
{
    using Eco.Gameplay.Systems;
    using Eco.Simulation.Time;

    /// <summary>When food was made, on the world clock, and how long it keeps; the server's shelf-life multiplier scales the time.</summary>
    public class SpoilageTime
    {
        public SpoilageTime() { }

        public SpoilageTime(double created, double shelfLifeSeconds)
        {
            this.Created          = created;
            this.ShelfLifeSeconds = shelfLifeSeconds;
        }

        /// <summary>The world time, in seconds, when the food was made.</summary>
        public double Created { get; set; }
        public double ShelfLifeSeconds { get; set; }

        /// <summary>The world time, in seconds, when the food spoils.</summary>
        public double ExpirationTime() => this.Created + this.ShelfLifeSeconds * BalanceConfig.Obj.ShelfLifeMultiplier;

        public bool Spoiled => this.ExpirationTime() <= WorldTime.Seconds;

        /// <summary>The time of <paramref name="count"/> items of this age joined by <paramref name="addedCount"/> of <paramref name="added"/>'s age: the average made time, by count.</summary>
        public SpoilageTime Merge(int count, SpoilageTime added, int addedCount) =>
            count + addedCount <= 0 ? this : new SpoilageTime((this.Created * count + added.Created * addedCount) / (count + addedCount), this.ShelfLifeSeconds);
    }
}
