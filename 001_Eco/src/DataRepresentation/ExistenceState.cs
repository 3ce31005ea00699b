namespace Eco.DataRepresentation
{
    /// <summary>Existence of an object in a data block.</summary>
    public enum ExistenceState
    {
        /// <summary>Not given.</summary>
        esNotSpecified = 0,
        /// <summary>The object exists.</summary>
        esExists = 1,
        /// <summary>The object is deleted.</summary>
        esDeleted = 2,
    }
}
