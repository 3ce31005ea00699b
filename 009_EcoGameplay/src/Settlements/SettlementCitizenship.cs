/*
 * Computes citizens lazily on each enumeration. A town yields only its creator. Any other type
 * yields its child settlements' citizens, found recursively, so with no children it yields none,
 * and a user reached through two children appears twice.
 */
using System.Collections.Generic;
using System.Linq;
using Eco.Core.Controller;
using Eco.Gameplay.DynamicValues;
using Eco.Gameplay.Economy;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Gameplay.Utils;
using Eco.Shared.Utils;
using Eco.Shared.Serialization;
using Eco.Shared.Items;
using Eco.Shared.Localization;
using Eco.Gameplay.Housing;

namespace Eco.Gameplay.Settlements
{
    [Serialized]
    public partial class SettlementCitizenship
    {
        /// <summary>The citizens of the settlement</summary>
        public IEnumerable<User> Citizens
        {
            get
            {
                if (this.settlement.SettlementType == SettlementType.Town) { yield return this.settlement.Creator; yield break; }
                foreach (var childCitizen in this.settlement.Parentage.ChildrenSettlements.SelectMany(childCity => childCity.Citizenship.Citizens)) { yield return childCitizen; }
            }
        }
    }
}
