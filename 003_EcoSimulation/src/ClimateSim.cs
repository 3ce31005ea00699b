namespace Eco.Simulation
{
    using Eco.Core.Plugins;

    /// <summary>Keeps the world's climate state, saved under <see cref="StorageKey"/>.</summary>
    public class ClimateSim
    {
        public const string StorageKey = "ClimateState";

        public ClimateState State { get; private set; }

        /// <summary>Loads the saved climate, or starts with the sea at <paramref name="defaultSeaLevel"/>.</summary>
        public void Initialize(float defaultSeaLevel) => this.State = StorageManager.LoadOrCreate(StorageKey, () => new ClimateState { SeaLevel = defaultSeaLevel });

        /// <summary>Takes over edited settings.</summary>
        public void ApplySettings(ClimateState settings)
        {
            this.State.SeaLevel = settings.SeaLevel;
            this.State.AirPollution = settings.AirPollution;
            this.Save();
        }

        public void Save()
        {
            if (this.State != null) StorageManager.Obj?.MarkDirty(this.State);
        }
    }
}
