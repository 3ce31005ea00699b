namespace Eco.Gameplay.Plants
{
    using Eco.Shared.Serialization;

    /// <summary>The block of a plant that players act on directly, such as a tree.</summary>
    [Serialized]
    public class InteractablePlantBlock : PlantBlock
    {
    }
}
