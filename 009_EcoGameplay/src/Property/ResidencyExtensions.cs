/*
 * Lists the users who share a deed's residency, but only for a deed with no plots; a deed with any
 * plot gives an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Eco.Gameplay.DynamicValues;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Utils;
using Eco.Shared;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Services;
using Eco.Shared.SharedTypes;
using Eco.Shared.Utils;
using Eco.Shared.View;
using Eco.Simulation.Time;
using Eco.World;
using Eco.World.Blocks;
using Newtonsoft.Json;

namespace Eco.Gameplay.Property
{
    public static partial class ResidencyExtensions
    {
        public static IEnumerable<User> Roommates(Deed deed)
        {
            if (!deed.Plots.Any())
            {
                foreach (var resident in deed.Residency.Residents)
                {
                    // Residents with no residency house are skipped rather than ending the
                    // sequence, so the loop checks each resident.
                    if (resident.GetResidencyHouse() is null) { continue; }
                    yield return resident;
                }
            }
        }
    }
}
