namespace Eco.Gameplay.Civics.Constitutional
{
    using System.Collections.Generic;
    using Eco.Shared.Localization;

    /// <summary>A rule of a settlement's constitution: while in force, civic actions that any of its conditions covers are forbidden.</summary>
    [LocDisplayName("Constitutional Amendment")]
    public class ConstitutionalAmendment : Proposable
    {
        public List<CivicCondition> ForbiddenActions { get; set; } = new List<CivicCondition>();
    }
}
