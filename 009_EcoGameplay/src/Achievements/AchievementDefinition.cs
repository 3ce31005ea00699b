namespace Eco.Gameplay.Achievements
{
    using Eco.Core.Utils;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;

    /// <summary>An achievement: granted to a user when its trigger is raised for them.</summary>
    public class AchievementDefinition
    {
        public string Name { get; private set; }
        public LocString DisplayName { get; private set; }
        public LocString Description { get; private set; }
        public ThreadSafeAction<User> Trigger { get; private set; }

        /// <summary>An achievement of the name (also its display name) and description, granted when <paramref name="trigger"/> is raised for a user.</summary>
        public static AchievementDefinition MakeLocStr(string name, string description, ThreadSafeAction<User> trigger) =>
            new AchievementDefinition { Name = name, DisplayName = Localizer.DoStr(name), Description = Localizer.DoStr(description), Trigger = trigger };
    }
}
