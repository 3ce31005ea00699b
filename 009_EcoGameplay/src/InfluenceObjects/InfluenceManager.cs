namespace Eco.Gameplay.InfluenceObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Systems;
    using Eco.Gameplay.Settlements;
    using Eco.Shared.Math;

    /// <summary>The settlements' influence maps, one per settlement type: each plot within a settlement's radius belongs to the nearest one.</summary>
    public class InfluenceManager
    {
        public static InfluenceManager Obj { get; } = new InfluenceManager();

        /// <summary>The map of the settlements of the type as they stand now.</summary>
        public InfluenceMap GetMap(SettlementType type)
        {
            var owners = new Dictionary<PlotPos, int>();
            var distances = new Dictionary<PlotPos, float>();
            foreach (var settlement in Registrars.Get<Settlement>().Where(s => s.SettlementType == type))
                foreach (var point in settlement.MakeInfluence().Points)
                {
                    var first = PlotPos.FromWorldPos(new Vector2i((int)Math.Floor(point.Pos.x - point.Radius), (int)Math.Floor(point.Pos.y - point.Radius)));
                    var last = PlotPos.FromWorldPos(new Vector2i((int)Math.Ceiling(point.Pos.x + point.Radius), (int)Math.Ceiling(point.Pos.y + point.Radius)));
                    for (var x = first.x; x <= last.x; x++)
                        for (var z = first.z; z <= last.z; z++)
                        {
                            var plot = new PlotPos(x, z);
                            // Distance from the circle's centre to the plot's centre.
                            var dx = x * PlotPos.Size + PlotPos.Size / 2f - point.Pos.x;
                            var dz = z * PlotPos.Size + PlotPos.Size / 2f - point.Pos.y;
                            var distance = (float)Math.Sqrt(dx * dx + dz * dz);
                            if (distance > point.Radius || (distances.TryGetValue(plot, out var held) && held <= distance)) continue;
                            distances[plot] = distance;
                            owners[plot] = settlement.Id;
                        }
                }
            return new InfluenceMap(owners);
        }
    }
}
