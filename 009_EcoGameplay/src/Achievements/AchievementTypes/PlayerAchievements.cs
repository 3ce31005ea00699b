using Eco.Shared.Localization;
using Eco.Gameplay.Players;
using Eco.Core.Utils;
using Eco.Gameplay.Stats;

namespace Eco.Gameplay.Achievements.AchievementTypes
{
    using System.Collections.Generic;
    using static Eco.Gameplay.Achievements.AchievementDefinition;

    public partial class PlayerAchievements : IContainsAchievements
    {
        /// <summary>
        /// Named GetEnumerator but returns IEnumerable, so callers iterate the result directly;
        /// each call restarts the sequence lazily.
        /// </summary>
        public IEnumerable<AchievementDefinition> GetEnumerator()
        {
            // One localized definition; CravingSatisfied is passed as the trigger.
            yield return MakeLocStr("Craving satisfied", "Eat the food your stomach craves.", CravingSatisfied);
        }
    }
}
