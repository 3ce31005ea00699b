/*
 * Pairs an influencer with the circles it claims; InfluenceManager reads each point's centre and
 * radius to hand plots to the nearest settlement.
 */
namespace Eco.Gameplay.InfluenceObjects
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>The circles of land an influencer claims.</summary>
    public class Influence
    {
        public Influence(IInfluencer source, IEnumerable<RadPoint> points)
        {
            this.Source = source;
            // Copied into a list, so a lazy sequence is run only once.
            this.Points = points.ToList();
        }

        public IInfluencer Source { get; }
        public IReadOnlyList<RadPoint> Points { get; }
    }
}
