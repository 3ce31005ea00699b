using System;

namespace Eco.Shared.View
{
    /// <summary>
    /// How a synced property is sent to views. The build-time weaver reads the Cached bit by name,
    /// so the enum stays int-backed.
    /// </summary>
    [Flags]
    public enum SyncFlags
    {
        None = 0,

        /// <summary>
        /// The value is serialized once into a companion Cached property until the property
        /// changes.
        /// </summary>
        Cached = 1,
    }
}
