namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Serialization;
    using Eco.World.Blocks;

    /// <summary>Loose dirt, picked up by hand.</summary>
    [Serialized, Solid]
    public class DirtBlock : PickupableBlock
    {
    }
}
