namespace Eco.Gameplay.Civics.Laws
{
    using System.Collections.Generic;
    using Eco.Shared.Localization;

    /// <summary>A law of a settlement, made of sections.</summary>
    [LocDisplayName("Law")]
    public class Law : Proposable
    {
        public List<LawSection> Sections { get; set; } = new List<LawSection>();
    }
}
