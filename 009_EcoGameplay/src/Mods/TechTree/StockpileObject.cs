/*
 * Declares a serialized world object whose only added component is public storage.
 */
namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Objects;
    using Eco.Shared.Serialization;

    /// <summary>An open pile of stored items.</summary>
    [Serialized]
    public class StockpileObject : WorldObject
    {
        /// <summary>
        /// WorldObject.Place calls this and then initializes every component it added, so the
        /// storage is ready once placed.
        /// </summary>
        protected override void Initialize() => this.GetOrCreateComponent<PublicStorageComponent>();
    }
}
