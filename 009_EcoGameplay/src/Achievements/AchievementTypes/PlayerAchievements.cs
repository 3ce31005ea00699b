/*
 * Supplies one player achievement, a localized title and description plus CravingSatisfied,
 * through this part of PlayerAchievements for the IContainsAchievements interface.
 */
using Eco.Shared.Localization;
using Eco.Gameplay.Players;
using Eco.Core.Utils;
using Eco.Shared.Math;
using Eco.Shared.Services;
using Eco.Gameplay.Items;
using Eco.World.Blocks;
using Eco.World;
using Eco.Gameplay.Skills;
using Eco.Gameplay.Housing;
using Eco.Gameplay.Objects;

namespace Eco.Gameplay.Achievements.AchievementTypes
{
    using System.Collections.Generic;
    using static Eco.Gameplay.Achievements.AchievementDefinition;

    public partial class PlayerAchievements : IContainsAchievements
    {
        /// <summary>
        /// As an iterator, this method builds the definition only when the sequence is enumerated,
        /// and MakeLocStr runs again on every enumeration.
        /// </summary>
        public IEnumerable<AchievementDefinition> GetAchievementDefinitions()
        {
            yield return AchievementDefinition.MakeLocStr("Craving satisfied", "Eat the food your stomach craves.", CravingSatisfied);
        }
    }
}
