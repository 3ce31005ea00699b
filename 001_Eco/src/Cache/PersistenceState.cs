namespace Eco.Cache
{
    /// <summary>Persistence state of an object or member in the cache (bits 0x03 of the flag byte).</summary>
    public enum PersistenceState
    {
        /// <summary>Same as the stored value.</summary>
        Current = 0,
        /// <summary>Same as the stored value.</summary>
        psUptodate = Current,
        /// <summary>Changed since fetched.</summary>
        Modified = 1,
        /// <summary>Changed since fetched.</summary>
        psDirty = Modified,
        /// <summary>Not fetched yet.</summary>
        Hollow = 2,
        /// <summary>Not fetched yet.</summary>
        Invalid = Hollow,
        /// <summary>Not fetched yet.</summary>
        Unavailable = Hollow,
        /// <summary>Not stored at all.</summary>
        psTransient = 3,
        /// <summary>Not stored at all.</summary>
        Absent = psTransient,
    }
}
