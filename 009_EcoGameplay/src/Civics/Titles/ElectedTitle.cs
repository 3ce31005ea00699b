namespace Eco.Gameplay.Civics.Titles
{
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;

    /// <summary>An office of a settlement that an election fills.</summary>
    [LocDisplayName("Elected Title")]
    public class ElectedTitle : Proposable
    {
        public User Occupant { get; set; }
    }
}
