/*
 * Measures what fraction of a world area has a constructed block on top, for a named output layer.
 * ApplyDestructive and the per-area description reuse the same count, and the aggregated
 * description averages those fractions.
 */
using System.Collections.Generic;
using System.Linq;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.World;
using Eco.World.Blocks;

namespace Eco.Simulation.WorldLayers.Pullers;

public class PullConstructed : WorldLayerPuller<float>
{
    private readonly bool underwater;

    public override string OutputLayerName { get; }

    public PullConstructed(string outputLayerName, bool underwater = false)
    {
        this.underwater = underwater;
        OutputLayerName = outputLayerName;
    }

    public override float Apply(WorldArea area)
    {
        // Counts positions whose top block is Constructed and divides by the area as a float, so 3
        // of 16 positions give 0.1875.
        return area.Iter().Count(pos => World.World.GetTopBlock(pos).Is<Constructed>()) / (float)area.Area;
    }

    public override float ApplyDestructive(WorldArea area)
    {
        return Apply(area);
    }

    public override string DescribeGeneral => "The amount of space occupied by human constructions.";

    protected override float DescribeSpecific(WorldArea area)
    {
        return Apply(area);
    }

    protected override string DescribeAggregated(IEnumerable<float> intermediateDescriptions)
    {
        var average = intermediateDescriptions.Average();
        // The P format shows the average as a percentage, so 0.1875 reads as about 18.75 percent.
        return $"An average of {average:P} of this area is occupied by human constructions.";
    }
}
