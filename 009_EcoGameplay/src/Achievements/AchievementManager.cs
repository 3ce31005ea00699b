/*
 * Collects achievement definitions at construction by creating one instance of each concrete
 * IContainsAchievements with a parameterless constructor, then hooks every definition's trigger so
 * that raising it grants that achievement to the user. Granted names are kept per user id in a
 * dictionary loaded from storage and marked dirty after each change; every lookup and grant locks
 * that dictionary.
 */
namespace Eco.Gameplay.Achievements
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Grants the achievements that every <see cref="IContainsAchievements"/> defines; who has which is saved in Storage/Achievements.json (by user id).</summary>
    public class AchievementManager : Singleton<AchievementManager>, IServerPlugin
    {
        public const string StorageKey = "Achievements";

        readonly Dictionary<int, List<string>> granted;

        public AchievementManager()
        {
            this.granted = StorageManager.LoadOrCreate<Dictionary<int, List<string>>>(StorageKey);
            this.Definitions = typeof(IContainsAchievements).DerivedTypes().Where(t => t.GetConstructor(Type.EmptyTypes) != null)
                .SelectMany(t => ((IContainsAchievements)Activator.CreateInstance(t)).GetAchievementDefinitions()).ToList();
            // Each handler captures its own definition, because a foreach variable is new in every
            // iteration, so raising a trigger grants only that achievement.
            foreach (var definition in this.Definitions) definition.Trigger.Add(user => this.Grant(user, definition));
        }

        public IReadOnlyList<AchievementDefinition> Definitions { get; }

        public string GetStatus() => Localizer.Do($"{this.Definitions.Count} achievements");
        public string GetCategory() => Localizer.DoStr("Users");

        public bool HasAchievement(User user, string name) { lock (this.granted) return this.granted.TryGetValue(user.Id, out var names) && names.Contains(name); }

        /// <summary>Gives the user the achievement, once, and tells them.</summary>
        public void Grant(User user, AchievementDefinition definition)
        {
            lock (this.granted)
            {
                var names = this.granted.GetOrAdd(user.Id, () => new List<string>());
                // A repeated grant returns here, so the user is told and storage is marked dirty
                // only the first time.
                if (names.Contains(definition.Name)) return;
                names.Add(definition.Name);
                StorageManager.Obj.MarkDirty(this.granted);
            }
            // The message is sent after the lock is released, so sending it does not hold the
            // granted map.
            user.MsgLoc($"Achievement unlocked: {definition.DisplayName}! {definition.Description}");
        }
    }
}
