namespace Eco.Gameplay.Civics.Laws.ExecutiveActions
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Localization;

    /// <summary>An office holder's act done at once, made of legal actions.</summary>
    public class CivicAction_PerformExecutiveAction : CivicAction
    {
        public List<LegalAction> AllActions { get; set; } = new List<LegalAction>();

        public override LocString Description() => Localizer.Do($"Perform {string.Join(", ", this.AllActions.Select(a => a.Description().ToString()))}");

        public override void Perform() { }
    }
}
