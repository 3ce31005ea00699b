namespace Eco.Gameplay.Civics
{
    using Eco.Gameplay.Civics.Misc;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Settlements;
    using Eco.Shared.Localization;

    /// <summary>A civic object of a settlement (a law, an amendment, a district map, an election…) that is proposed and then in force.</summary>
    public abstract class Proposable : SimpleEntry
    {
        public Settlement Settlement { get; set; }
        public ProposableState State { get; set; } = ProposableState.Draft;

        public virtual LocString Description() => Localizer.Do($"{this.GetType().GetLocDisplayName()} {this.Name}");
    }
}
