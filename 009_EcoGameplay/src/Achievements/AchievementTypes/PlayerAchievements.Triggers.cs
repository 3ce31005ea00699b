namespace Eco.Gameplay.Achievements.AchievementTypes
{
    using Eco.Core.Utils;
    using Eco.Gameplay.Players;

    public partial class PlayerAchievements
    {
        /// <summary>Raised for a user who ate the food their stomach craved.</summary>
        public static ThreadSafeAction<User> CravingSatisfied { get; } = new ThreadSafeAction<User>();
    }
}
