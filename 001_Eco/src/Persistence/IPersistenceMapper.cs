namespace Eco.Persistence
{
    using System;
    using Eco.DataRepresentation;

    /// <summary>Reads and writes object data in a store.</summary>
    public interface IPersistenceMapper
    {
        /// <summary>Whether the storage reports changes made by others.</summary>
        bool SupportsSync { get; }

        /// <summary>The storage's current change version.</summary>
        SyncVersion CurrentSyncVersion { get; }

        /// <summary>Reads the objects and the listed members (indexes in AllStructuralFeatures).</summary>
        void Fetch(ObjectIdList ids, out Datablock datablock, int[] memberIds, Eco.Framework.FetchStrategy fetchStrategy);

        /// <summary>The ids of the objects meeting the condition.</summary>
        void FetchIDListWithCondition(AbstractCondition condition, out ObjectIdList ids, int maxResults, int offset);

        /// <summary>Writes the block; gives the ids of new objects, the save's timestamp and version, and the result.</summary>
        void Update(Datablock datablock, OptimisticLockingPrecondition precondition, out IdTranslationList translationList, out int timestamp, out SyncVersion syncVersion, out UpdateResult result);

        /// <summary>What others changed since the version, leaving out the given versions.</summary>
        void GetChangesSince(SyncVersion version, System.Collections.ICollection ignoredVersions, out DBChangeCollection changes, out SyncVersion currentVersion);

        /// <summary>When a version was saved.</summary>
        void TimeForVersion(int version, out DateTime time);

        /// <summary>The version current at a time.</summary>
        void VersionForTime(DateTime time, out int version);
    }

    public interface IOptimisticLockHandler
    {
        /// <summary>The precondition for updating the given objects.</summary>
        OptimisticLockingPrecondition CreatePrecondition(System.Collections.IEnumerable locators);
    }
}
