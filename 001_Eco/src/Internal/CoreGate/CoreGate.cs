namespace Eco.Internal.CoreGate
{
    using Eco.DataRepresentation;

    /// <summary>The cache's internal view of a locator.</summary>
    public interface IDefaultCacheLocatorInternal
    {
        /// <summary>The object's id.</summary>
        ObjectId ObjectId { get; set; }

        /// <summary>The object's member values and flags.</summary>
        object[] Contents { get; set; }

        /// <summary>The object's class.</summary>
        Eco.UmlRt.IClass UmlClass { get; }
    }

    /// <summary>Marks the framework's undo implementation.</summary>
    public interface IDefaultUndoImpl
    {
    }

    /// <summary>Marks the framework's persistence handler.</summary>
    public interface IDefaultPersistenceHandlerImpl
    {
    }

    /// <summary>Marks the framework's fetch handler.</summary>
    public interface IDefaultFetchHandlerImpl
    {
    }
}
