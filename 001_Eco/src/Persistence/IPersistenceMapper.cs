namespace Eco.Persistence
{
    using System;
    using Eco.DataRepresentation;

    /// <summary>Reads and writes object data in a store.</summary>
    public interface IPersistenceMapper
    {
        /// <summary>Whether the store keeps a change log for syncing clients.</summary>
        bool SupportsSync { get; }

        /// <summary>The store's current change-log version.</summary>
        SyncVersion CurrentSyncVersion { get; }

        /// <summary>Reads the given members of the given objects.</summary>
        Datablock Fetch(ObjectIdList ids, int[] memberIds);

        /// <summary>Ids of the objects that match a condition.</summary>
        ObjectIdList FetchIDListWithCondition(AbstractCondition condition, int maxResults, int offset);

        /// <summary>Writes a data block; fills the translation list with new ids.</summary>
        UpdateResult Update(Datablock datablock, OptimisticLockingPrecondition precondition, IdTranslationList translationList);

        /// <summary>Changes made since a version, except those of the ignored versions.</summary>
        DBChangeCollection GetChangesSince(SyncVersion version, SyncVersion[] ignoredVersions);

        /// <summary>The time a version was written.</summary>
        DateTime TimeForVersion(int version);

        /// <summary>The version current at a time.</summary>
        int VersionForTime(DateTime time);
    }

    /// <summary>Builds the precondition for an optimistic update.</summary>
    public interface IOptimisticLockHandler
    {
        /// <summary>The precondition for updating the given objects.</summary>
        OptimisticLockingPrecondition CreatePrecondition(System.Collections.ICollection locators);
    }
}
