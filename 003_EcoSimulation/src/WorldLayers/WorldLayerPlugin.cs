/*
 * Loads the ecosystem settings when constructed and publishes them through EcoDef.Obj. Initialize
 * then prepares the climate simulation and the layer manager from the stored layer data. Run
 * starts a periodic worker that ticks the ecosystem simulation, and ShutdownAsync stops that
 * worker before the final save. SaveAll copies the manager's values into the stored data and marks
 * both the data and the settings for saving.
 */
namespace Eco.Simulation.WorldLayers
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Core.Utils.Threading;
    using Eco.Shared.Localization;
    using Eco.Simulation.Settings;
    using Eco.WorldGenerator;
    using World = Eco.World.World;

    /// <summary>
    /// Owns the world layers: makes them once the world exists, ticks the ecosystem every <see cref="EcoDef.WorldLayerTickTime"/>
    /// seconds, saves the layers' values, and gives the server window the world-layer editor and the ecosystem's settings.
    /// </summary>
    [Priority(-30)]
    public class WorldLayerPlugin : IInitializablePlugin, IThreadedPlugin, IShutdownablePlugin, ISaveablePlugin, IServerPlugin, IGUIPlugin, ICustomUIPlugin, IEditablePlugin
    {
        readonly EcoDef ecoDef;
        readonly WorldLayerManager manager = new WorldLayerManager();
        readonly EcoSim ecoSim = new EcoSim();
        WorldLayerData data;
        RepeatableActionWorker tickWorker;
        WorldLayerEditor editor;

        public WorldLayerPlugin()
        {
            // The settings are loaded here, before Initialize, and exposed through the static
            // EcoDef.Obj so that other code can read them.
            this.ecoDef = StorageManager.LoadOrCreate<EcoDef>(EcoDef.StorageKey);
            EcoDef.Obj = this.ecoDef;
        }

        public ThreadSafeAction<object, string> ParamChanged { get; set; } = new ThreadSafeAction<object, string>();

        public string GetCategory() => Localizer.DoStr("Simulation");

        public string GetStatus() => Localizer.Do($"{this.manager.Layers.Count()} layers, tick {this.manager.Ticks}");

        public override string ToString() => Localizer.DoStr("World Layers");

        public void Initialize(TimedTask timer)
        {
            // The climate simulation takes the world generator's water level, so the generator's
            // settings must be loaded by this point.
            this.manager.ClimateSim.Initialize(WorldGeneratorPlugin.Settings.WaterLevel);
            this.data = StorageManager.LoadOrCreate<WorldLayerData>(WorldLayerData.StorageKey);
            this.manager.Initialize(World.VoxelSize, this.data);
        }

        public void Run()
        {
            // Any tick time below one second is raised to one second, so a zero or negative
            // setting gives a tick every second.
            this.tickWorker = PeriodicWorkerFactory.Create(TimeSpan.FromSeconds(Math.Max(1, this.ecoDef.WorldLayerTickTime)), this.Tick);
            this.tickWorker.Start();
        }

        void Tick() => this.ecoSim.DoTick(new EcoSim.TickSample());

        public async Task ShutdownAsync()
        {
            // The worker is null if Run never ran. It is awaited first so that no tick changes the
            // layers while they are being saved.
            if (this.tickWorker != null) await this.tickWorker.ShutdownAsync();
            this.SaveAll();
        }

        public void SaveAll()
        {
            // Data is only set in Initialize, so a save before initialization does nothing.
            if (this.data == null) return;
            this.manager.SaveTo(this.data);
            StorageManager.Obj.MarkDirty(this.data);
            StorageManager.Obj.MarkDirty(this.ecoDef);
            this.manager.ClimateSim.Save();
        }

        public string GetCustomUIName() => Localizer.DoStr("World Layers");

        /// <summary>
        /// The editor is made on the first request and the same one is reused afterwards.
        /// </summary>
        public object GetCustomUIControl() => this.editor ??= new WorldLayerEditor();

        public object GetEditObject() => this.ecoDef;

        /// <summary>Edited layer settings act at once; added or removed layers and species take effect at the next start.</summary>
        public void OnEditObjectChanged(object o, string param) => StorageManager.Obj.MarkDirty(this.ecoDef);
    }
}
