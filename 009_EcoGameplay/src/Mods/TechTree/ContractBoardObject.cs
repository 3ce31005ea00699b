/*
 * A world object that, when initialized, gets or creates a ContractBoardComponent on itself and
 * adds nothing else.
 */
namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.Economy.Contracts;
    using Eco.Gameplay.Objects;
    using Eco.Shared.Serialization;

    /// <summary>A board where users post contracts.</summary>
    [Serialized]
    public class ContractBoardObject : WorldObject
    {
        protected override void Initialize() => this.GetOrCreateComponent<ContractBoardComponent>();
    }
}
