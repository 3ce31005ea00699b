namespace Eco.Core.Serialization
{
    /// <summary>An object kept in the save under its own storage entry.</summary>
    public interface IStorage
    {
        /// <summary>The save's handle of this object's entry.</summary>
        IPersistent StorageHandle { get; set; }
    }
}
