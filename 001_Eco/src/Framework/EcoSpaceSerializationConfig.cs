namespace Eco.Framework
{
    using System.Collections;
    using Eco.Persistence;

    /// <summary>What to write when an object space is serialized.</summary>
    public class EcoSpaceSerializationConfig
    {
        /// <summary>How much of the cache to write.</summary>
        public enum CacheSerializationMode
        {
            /// <summary>Only changed values.</summary>
            Changes = 0,
            /// <summary>Everything.</summary>
            Full = 1,
        }

        /// <summary>How much of the cache to write.</summary>
        public CacheSerializationMode CacheMode { get; set; }

        /// <summary>The objects to write, or null for all.</summary>
        public ICollection ObjectsToSerialize { get; set; }

        /// <summary>The precondition whose data block limits the members written, or null.</summary>
        public OptimisticLockingPrecondition OptimisticLockingPrecondition { get; set; }
    }
}
