namespace Eco.Cache
{
    /// <summary>Whether an object in the cache exists.</summary>
    public enum ExistenceState
    {
        /// <summary>The object exists.</summary>
        ActuallyExists = 0,
        /// <summary>The object exists.</summary>
        Existing = ActuallyExists,
        /// <summary>The object has been deleted.</summary>
        Deleted = 1,
        /// <summary>The object has been deleted.</summary>
        esDeleted = Deleted,
        /// <summary>The object was never created.</summary>
        esNonExistent = 2,
    }
}
