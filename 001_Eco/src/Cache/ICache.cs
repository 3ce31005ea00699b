namespace Eco.Cache
{
    using System.Collections;
    using Eco.DataRepresentation;
    using Eco.UmlRt;

    /// <summary>The object cache: current and fetched member values, states, ids and timestamps.</summary>
    public interface ICache
    {
        /// <summary>Whether the cache is in use.</summary>
        bool IsActive { get; }

        /// <summary>Objects being deleted, to stop cycles in cascading deletes.</summary>
        IList DeleteStack { get; }

        /// <summary>Creates a new object of the class.</summary>
        Locator CreateNewObject(IClass umlClass);

        /// <summary>Removes an object from the cache.</summary>
        void DestroyObject(Locator locator);

        /// <summary>Whether the cache holds the object.</summary>
        bool Contains(Locator locator);

        /// <summary>The class of an object.</summary>
        IClass GetUmlClass(Locator locator);

        /// <summary>The id of an object.</summary>
        ObjectId GetIdByLocator(Locator locator);

        /// <summary>The object with the id, or null.</summary>
        Locator GetLocatorById(ObjectId id);

        /// <summary>The object with the id, created in the cache when absent.</summary>
        Locator GetEnsuredLocatorById(ObjectId id);

        /// <summary>Whether the object is stored.</summary>
        bool IsPersistent(Locator locator);

        /// <summary>Existence state of an object.</summary>
        ExistenceState GetExistenceState(Locator locator);

        /// <summary>Sets the existence state of an object.</summary>
        void SetExistenceState(Locator locator, ExistenceState state);

        /// <summary>Persistence state of an object.</summary>
        PersistenceState GetPersistenceState(Locator locator);

        /// <summary>Sets the persistence state of an object.</summary>
        void SetPersistenceState(Locator locator, PersistenceState state);

        /// <summary>Persistence state of a member.</summary>
        PersistenceState GetMemberPersistenceState(Locator locator, IStructuralFeature member);

        /// <summary>Sets the persistence state of a member.</summary>
        void SetMemberPersistenceState(Locator locator, IStructuralFeature member, PersistenceState state);

        /// <summary>Current value of a member.</summary>
        object GetCurrentValue(Locator locator, IStructuralFeature member);

        /// <summary>Sets the current value of a member.</summary>
        void SetCurrentValue(Locator locator, IStructuralFeature member, object value);

        /// <summary>Value of a member as last fetched.</summary>
        object GetFetchedValue(Locator locator, IStructuralFeature member);

        /// <summary>Sets the fetched value of a member.</summary>
        void SetFetchedValue(Locator locator, IStructuralFeature member, object value);

        /// <summary>Current order number of a link.</summary>
        int GetCurrentOrderNo(Locator locator, IStructuralFeature member);

        /// <summary>Sets the current order number of a link.</summary>
        void SetCurrentOrderNo(Locator locator, IStructuralFeature member, int orderNo);

        /// <summary>Order number of a link as last fetched.</summary>
        int GetFetchedOrderNo(Locator locator, IStructuralFeature member);

        /// <summary>Timestamp of an object.</summary>
        int GetTimestamp(Locator locator);

        /// <summary>Sets the timestamp of an object.</summary>
        void SetTimestamp(Locator locator, int timestamp);

        /// <summary>Replaces temporary ids by stored ones.</summary>
        void ApplyTranslationList(IdTranslationList translationList);
    }
}
