/*
 * Holds the world's difficulty settings, read from the plugin config named "Difficulty". It
 * exposes the skill gain multiplier statically through the singleton, and falls back to 1 while no
 * instance exists. The server status line shows that multiplier.
 */
namespace Eco.Gameplay.Utils
{
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>The world's difficulty settings.</summary>
    public class DifficultySettings : Singleton<DifficultySettings>, IServerPlugin
    {
        /// <summary>
        /// Config reads through this wrapper on each access and keeps no copy of its own.
        /// </summary>
        readonly PluginConfig<DifficultySettingsConfig> config = new PluginConfig<DifficultySettingsConfig>("Difficulty");

        public DifficultySettingsConfig Config => this.config.Config;

        /// <summary>The skill gain multiplier; 1 while no settings were loaded.</summary>
        public static float SkillGainMultiplier => Obj?.Config.DifficultyModifiers.SkillGainMultiplier ?? 1f;

        public string GetStatus() => Localizer.Do($"Skill gain x{SkillGainMultiplier}");
        public string GetCategory() => Localizer.DoStr("World");
    }
}
