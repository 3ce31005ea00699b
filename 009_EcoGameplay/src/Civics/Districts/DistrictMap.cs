namespace Eco.Gameplay.Civics.Districts
{
    using System.Collections.Generic;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;

    /// <summary>Divides a settlement's land into districts, plot by plot.</summary>
    [LocDisplayName("District Map")]
    public class DistrictMap : Proposable
    {
        readonly Dictionary<PlotPos, District> plots = new Dictionary<PlotPos, District>();

        public List<District> Districts { get; } = new List<District>();

        /// <summary>A new district of this map.</summary>
        public District AddDistrict(string name)
        {
            var district = new District { Name = name, ContainingMap = this };
            this.Districts.Add(district);
            return district;
        }

        /// <summary>Puts the plot in the district (none, when null).</summary>
        public void SetDistrict(PlotPos plot, District district)
        {
            if (district == null) this.plots.Remove(plot);
            else this.plots[plot] = district;
        }

        /// <summary>The district holding the world position, or null.</summary>
        public District GetDistrictAt(Vector3i position) => this.plots.TryGetValue(position.XZ.ToPlotPos(), out var district) ? district : null;
    }
}
