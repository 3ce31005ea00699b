namespace Eco.Core.Plugins
{
    /// <summary>Settings of the world save.</summary>
    public class StorageConfig
    {
        /// <summary>Seconds between saves.</summary>
        public int SaveFrequency { get; set; } = 600;
    }
}
