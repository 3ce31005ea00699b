namespace Eco.Gameplay.InfluenceObjects
{
    using System.Collections.Generic;
    using Eco.Shared.Math;

    /// <summary>Which influencer (by id) holds each plot; plots nobody holds are not listed.</summary>
    public class InfluenceMap
    {
        readonly Dictionary<PlotPos, int> owners;

        public InfluenceMap(Dictionary<PlotPos, int> owners) { this.owners = owners; }

        /// <summary>The id of the holder of each held plot.</summary>
        public IEnumerable<int> Map => this.owners.Values;

        /// <summary>The id of the plot's holder, 0 when nobody holds it.</summary>
        public int IdAt(PlotPos plot) => this.owners.TryGetValue(plot, out var id) ? id : 0;
    }
}
