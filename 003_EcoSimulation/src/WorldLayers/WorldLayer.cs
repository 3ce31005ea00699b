using Eco.Shared.Math;
using System.Collections.Generic;
using static Eco.Simulation.WorldLayers.Layers.WorldLayerSettings;

namespace Eco.Simulation.WorldLayers;

public interface IDependencyLayer
{
    /// <summary>
    /// The layer settings this layer depends on.
    /// </summary>
    IEnumerable<Layers.WorldLayerSettings> Dependencies();
}

/// <summary>
/// Combines pushing with the relationship contract; PostWorldGenPush runs only after world
/// generation.
/// </summary>
public interface IPostWorldGenWorldLayerPusher : IWorldLayerPusher, IWorldLayerRelationship
{
    /// <summary>
    /// This is called post world gen, while pushing is allowed to write to the node value directly.
    /// Use it for things like filling in lakes that depend on hydrology.
    /// </summary>
    public void PostWorldGenPush(WorldArea area, float[] dependencyValues, WorldLayerNeighborInfo[] neighborValues, int length);
}

/// <summary>
/// This is called just before world gen, while pushing is allowed to write to the node value directly.
/// Use it for things like setting the sea level, where the map should start out with a higher sea level.
/// </summary>
public interface IStartupWorldLayerPuller : IWorldLayerPuller, IWorldLayerRelationship
{
    /// <summary>
    /// Called before world generation to give the initial value at one layer position within the
    /// area.
    /// </summary>
    public float GetStartupValue(Vector2i layerPos, WorldArea area);
}
