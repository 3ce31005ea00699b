/*
 * Declares a serialized world object whose only added component is a fuel supply.
 */
namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Objects;
    using Eco.Shared.Serialization;

    /// <summary>A lamp that burns tallow.</summary>
    [Serialized]
    public class TallowLampObject : WorldObject
    {
        /// <summary>
        /// WorldObject.Place runs this, then initializes the fuel supply along with any other
        /// components.
        /// </summary>
        protected override void Initialize() => this.GetOrCreateComponent<FuelSupplyComponent>();
    }
}
