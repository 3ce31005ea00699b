/*
 * Documents an accumulating puller: a fixed general description and a summary of the average
 * released since the last tick, both built from the puller's output layer name.
 */
namespace Eco.Simulation.WorldLayers.Pullers;

public class NutrientPuller : AccumulatingPuller.IAccumulatingPullerDocumenter
{
    /// <inheritdoc />
    public string DescribeGeneral(AccumulatingPuller puller)
    {
        return "Records " + puller.OutputLayerName + " released into the environment by plant death and fertilizer use.";
    }

    /// <inheritdoc />
    public string DescribeAggregated(AccumulatingPuller puller, float average)
    {
        // The g2 format limits the average to two significant digits.
        return $"An average of {average:g2} {puller.OutputLayerName} has been released since last tick.";
    }
}
