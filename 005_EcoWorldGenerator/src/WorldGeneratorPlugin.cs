namespace Eco.WorldGenerator
{
    using System;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Server;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using Eco.World.Blocks;
    using World = Eco.World.World;

    /// <summary>
    /// Generates the block world from <see cref="Settings"/>' heightmap module on a start with no saved world,
    /// and on every start with -generateDefault.
    /// </summary>
    [Priority(-40)]
    public class WorldGeneratorPlugin : IInitializablePlugin, IServerPlugin
    {
        static readonly PluginConfig<WorldGeneratorConfig> config = new PluginConfig<WorldGeneratorConfig>("WorldGenerator");

        /// <summary>The generator's settings.</summary>
        public static WorldGeneratorConfig Settings => config.Config;

        /// <summary>Called after a world has been generated.</summary>
        public static ThreadSafeAction OnFinishGenerate { get; } = new ThreadSafeAction();

        string status = Localizer.DoStr("Idle");

        public string GetCategory() => Localizer.DoStr("World");

        public string GetStatus() => this.status;

        public override string ToString() => Localizer.DoStr("World Generator");

        public void Initialize(TimedTask timer)
        {
            if (World.Exists && !StartupInfo.FromCommandLine().GenerateDefault) return;
            Generate(Settings);
            this.status = Localizer.DoStr("Generated");
        }

        /// <summary>Replaces the world with one whose columns of stone rise to the heightmap's heights, with water up to the water level.</summary>
        public static void Generate(WorldGeneratorConfig settings)
        {
            var size = new Vector3i(settings.WorldSize, settings.WorldHeight, settings.WorldSize);
            Log.WriteLine(Localizer.Do($"Generating world of {size.x} x {size.y} x {size.z} blocks"));
            World.Initialize(size);
            var module = settings.HeightmapModule;
            for (var x = 0; x < size.x; x++)
            for (var z = 0; z < size.z; z++)
            {
                var top = HeightAt(module.GetValue((double)x / size.x, 0, (double)z / size.z), size.y);
                for (var y = 0; y <= top; y++) World.SetBlock(typeof(StoneBlock), new Vector3i(x, y, z));
                for (var y = top + 1; y <= settings.WaterLevel && y < size.y; y++) World.SetBlock(typeof(WaterBlock), new Vector3i(x, y, z));
            }
            World.Save();
            Log.WriteLine(Localizer.DoStr("World generated"));
            OnFinishGenerate.Invoke();
        }

        /// <summary>The y of a column's top ground block for a heightmap value in [-1, 1]: -1 is the bottom, 1 the top of the world.</summary>
        public static int HeightAt(double value, int worldHeight) => Math.Max(0, Math.Min(worldHeight - 1, (int)Math.Round((value + 1) / 2 * (worldHeight - 1))));
    }
}
