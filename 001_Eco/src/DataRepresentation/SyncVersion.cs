namespace Eco.DataRepresentation
{
    using System;

    /// <summary>A point in the database's change log.</summary>
    [Serializable]
    public class SyncVersion
    {
        /// <summary>No version.</summary>
        public static readonly SyncVersion None = new SyncVersion(-1);

        /// <summary>Sets the version number.</summary>
        public SyncVersion(long version)
        {
            Version = version;
        }

        /// <summary>The version number.</summary>
        public long Version { get; }

        /// <summary>Versions are equal when their numbers are.</summary>
        public override bool Equals(object obj)
        {
            return obj is SyncVersion other && other.Version == Version;
        }

        /// <summary>Hash of the number.</summary>
        public override int GetHashCode()
        {
            return Version.GetHashCode();
        }
    }
}
