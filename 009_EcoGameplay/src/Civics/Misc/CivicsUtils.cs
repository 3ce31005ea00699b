namespace Eco.Gameplay.Civics.Misc
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Systems;
    using Eco.Gameplay.Civics.Constitutional;
    using Eco.Gameplay.Civics.Districts;
    using Eco.Gameplay.Civics.Elections;
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Settlements;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;

    public static class CivicsUtils
    {
        /// <summary>The proposables of the type in force in the settlement (and, with <paramref name="includeChildren"/>, in its member settlements).</summary>
        public static IEnumerable<T> AllActive<T>(Settlement settlement, bool includeChildren) where T : Proposable =>
            Registrars.Get<Proposable>().OfType<T>().Where(p => p.State == ProposableState.Active
                && (p.Settlement == settlement || (includeChildren && settlement?.Parentage?.ChildrenSettlements.Contains(p.Settlement) == true)));

        /// <summary>The district line for the world position (x, z): the district of a map in force there, if any.</summary>
        public static LocString GetDistrictDescription(Vector2i worldPos)
        {
            var position = worldPos.X_Z(0);
            foreach (var map in Registrars.Get<Proposable>().OfType<DistrictMap>().Where(m => m.State == ProposableState.Active))
                if (map.GetDistrictAt(position) is District district) return Localizer.Do($"{district.Name} ({map.Name})");
            return Localizer.DoStr("No district");
        }

        /// <summary>The properties as a text table: one "name | value" row each, names padded to one width.</summary>
        public static string ToStringTable(this IEnumerable<KeyValuePair<string, string>> properties)
        {
            var rows = properties.ToList();
            var width = rows.Select(p => p.Key.Length).DefaultIfEmpty(0).Max();
            return string.Join("\n", rows.Select(p => $"{p.Key.PadRight(width)} | {p.Value}"));
        }

        /// <summary>The rule of the settlement's constitution that forbids <paramref name="action"/> of <paramref name="user"/>, or null.</summary>
        public static CivicCondition ForbiddingCondition(User user, Settlement settlement, CivicAction action) =>
            AllActive<ConstitutionalAmendment>(settlement, false).SelectMany(a => a.ForbiddenActions).FirstOrDefault(condition => condition.PassesCondition(user, action));

        /// <summary>
        /// Proposes the civic action in the settlement: refused when its constitution forbids it, else put to an election under the
        /// settlement's election process (the first in force), which carries it out if "Yes" wins.
        /// </summary>
        public static Result Propose(User user, Settlement settlement, CivicAction action, out Election election)
        {
            election = null;
            var forbidding = ForbiddingCondition(user, settlement, action);
            if (forbidding != null)
                return new Result(false, Localizer.Do($"The constitution of {settlement.Name} does not allow to {forbidding.DescribeAction()}."));
            election = ElectionManager.Obj.StartElection(user, settlement, action.Description(), AllActive<ElectionProcess>(settlement, false).FirstOrDefault(), action);
            return new Result(true, Localizer.Do($"{action.Description()} is put to a vote in {settlement.Name}."));
        }
    }
}
