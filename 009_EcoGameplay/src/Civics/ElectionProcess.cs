namespace Eco.Gameplay.Civics
{
    using Eco.Gameplay.Civics.Demographics;
    using Eco.Shared.Localization;

    /// <summary>How a settlement's elections run: who may vote and for how long.</summary>
    [LocDisplayName("Election Process")]
    public class ElectionProcess : Proposable
    {
        /// <summary>Who may vote; anyone when null.</summary>
        public Demographic Voters { get; set; }
        public double DurationSeconds { get; set; } = 24 * 60 * 60;
    }
}
