namespace Eco.Gameplay.Systems
{
    using System;
    using System.Collections.Generic;
    using Eco.Core.Plugins;

    /// <summary>Which features of the game are switched off on this server, in Configs/Features.eco.</summary>
    public class FeatureConfig
    {
        static readonly Lazy<PluginConfig<FeatureConfig>> Loaded = new Lazy<PluginConfig<FeatureConfig>>(() => new PluginConfig<FeatureConfig>("Features"));

        public static FeatureConfig Obj => Loaded.Value.Config;

        /// <summary>Names of the types (objects, items, blocks) whose feature is off.</summary>
        public List<string> DisabledTypes { get; set; } = new List<string>();

        /// <summary>Whether the feature the type belongs to is on.</summary>
        public static bool IsFeatureOfTypeAvailable(Type type) => !Obj.DisabledTypes.Contains(type.Name);
    }
}
