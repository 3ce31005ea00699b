namespace Eco.World
{
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Prepares the block types once at start, loads the saved block world and hands it to the save.</summary>
    [Priority(-50)]
    public class WorldPlugin : IInitializablePlugin, ISaveablePlugin, IServerPlugin
    {
        public string GetCategory() => Localizer.DoStr("World");

        public string GetStatus() => World.Exists ? $"{World.VoxelSize.x} x {World.VoxelSize.y} x {World.VoxelSize.z}" : Localizer.DoStr("No world");

        public override string ToString() => Localizer.DoStr("World");

        public void Initialize(TimedTask timer)
        {
            Block.Initialize();
            if (World.Load()) Log.WriteLine(Localizer.Do($"Loaded world of {this.GetStatus()} blocks"));
        }

        public void SaveAll() => World.Save();
    }
}
