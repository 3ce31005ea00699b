namespace Eco.Gameplay.Property
{
    using System.Collections.Generic;
    using Eco.Core.Properties;
    using Eco.Gameplay.Economy;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;

    /// <summary>A piece of land, made of plots, that an owner claimed; its residents live there and renters may use it.</summary>
    public class Deed : SimpleEntry
    {
        public User Owner { get; set; }
        public List<PlotPos> Plots { get; } = new List<PlotPos>();
        public List<User> Renters { get; } = new List<User>();
        public Residency Residency { get; } = new Residency();
        public HouseValue CachedHouseValue { get; } = new HouseValue();
        public DeedPropertyType DeedPropertyType { get; set; } = DeedPropertyType.Normal;

        /// <summary>The world position of the deed's first plot; none while it holds no land.</summary>
        public Vector3i? Location => this.Plots.Count == 0 ? (Vector3i?)null : this.Plots[0].WorldPos.X_Z(0);

        public string UILink() => $"<link=\"Deed:{this.Id}\">{this.Name}</link>";

        /// <summary>Lets <paramref name="renter"/> use the land, if the economy settings allow renting.</summary>
        public Result Rent(User renter)
        {
            if (!EconomyManager.Config.RentEnabled) return new Result(false, Localizer.DoStr("Renting is disabled on this server."));
            if (!this.Renters.Contains(renter)) this.Renters.Add(renter);
            this.FirePropertyChanged(nameof(this.Renters));
            return new Result(true, Localizer.Do($"{renter.Name} rents {this.Name}."));
        }
    }
}
