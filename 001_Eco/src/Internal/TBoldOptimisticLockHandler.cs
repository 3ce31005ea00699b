namespace Eco.Internal
{
    using System.Collections;
    using Borland.Delphi;
    using Eco.Cache;
    using Eco.DataRepresentation;
    using Eco.Persistence;
    using Eco.UmlRt;

    /// <summary>
    /// Builds the precondition of a save: for each object to save, the fetched values of its
    /// changed members and its timestamp, so the storage can refuse the save when someone else
    /// changed those members since they were read.
    /// </summary>
    [TUnitName("Eco.Internal.BoldOptimisticLockingSupport")]
    public class TBoldOptimisticLockHandler : IOptimisticLockHandler
    {
        /// <summary>The cache the objects are read from.</summary>
        public ICache Cache { get; set; }

        /// <summary>The fetched values of the changed members of the objects.</summary>
        public OptimisticLockingPrecondition CreatePrecondition(IEnumerable locators)
        {
            var precondition = new OptimisticLockingPrecondition();
            foreach (Locator locator in locators)
            {
                ObjectId id = Cache.GetIdByLocator(locator);
                if (!id.IsStorable)
                {
                    continue;
                }
                ObjectContents contents = precondition.Datablock.GetEnsuredObjectContents(id);
                contents.Timestamp = Cache.GetTimestamp(locator);
                IStructuralFeatureCollection features = Cache.GetUmlClass(locator).AllStructuralFeatures;
                for (int i = 0; i < features.Count; i++)
                {
                    if (features[i].Persistent && Cache.GetMemberPersistenceState(locator, features[i]) == PersistenceState.Modified)
                    {
                        contents.SetMember(i, DataBlockConverter.GetDatablockFetchedValue(Cache, locator, features[i]));
                    }
                }
            }
            return precondition;
        }
    }
}
