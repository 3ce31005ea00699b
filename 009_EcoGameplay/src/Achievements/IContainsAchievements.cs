namespace Eco.Gameplay.Achievements
{
    using System.Collections.Generic;

    /// <summary>A class that defines achievements; the achievement manager finds and makes one of each.</summary>
    public interface IContainsAchievements
    {
        IEnumerable<AchievementDefinition> GetAchievementDefinitions();
    }
}
