namespace Eco.Internal
{
    using System.Collections;
    using System.Collections.Generic;
    using Eco.Cache;
    using Eco.DataRepresentation;
    using Eco.Framework;
    using Eco.UmlRt;

    /// <summary>
    /// Records what other clients changed: the members and objects recorded are marked invalid in
    /// the cache, so the next read fetches them again.
    /// </summary>
    public class ChangeHandlerImpl : IChangeHandler
    {
        private readonly List<SyncVersion> ignoreVersions = new List<SyncVersion>();

        /// <summary>Sets the cache whose members are marked.</summary>
        public ChangeHandlerImpl(ICache cache)
        {
            Cache = cache;
        }

        /// <summary>The cache.</summary>
        public ICache Cache { get; }

        /// <summary>The version the recorded changes lead up to.</summary>
        public SyncVersion ChangesCurrentTo { get; set; }

        /// <summary>Versions of this client's own saves.</summary>
        public ICollection IgnoreVersions => ignoreVersions;

        /// <summary>Whether everything may have changed.</summary>
        public bool AllChanged { get; private set; }

        /// <summary>The objects deleted by others.</summary>
        public List<Locator> Deleted { get; } = new List<Locator>();

        /// <summary>The objects created by others.</summary>
        public List<ObjectId> Created { get; } = new List<ObjectId>();

        /// <summary>Marks a version as this client's own.</summary>
        public void IgnoreVersion(SyncVersion version)
        {
            ignoreVersions.Add(version);
        }

        /// <summary>Records that everything may have changed.</summary>
        public void AddAllChanged()
        {
            AllChanged = true;
        }

        /// <summary>Marks the member invalid, unless it holds this client's unsaved change.</summary>
        public void AddMemberChanged(Locator locator, IStructuralFeature member)
        {
            if (Cache.GetMemberPersistenceState(locator, member) == PersistenceState.Current)
            {
                Cache.SetMemberPersistenceState(locator, member, PersistenceState.Invalid);
            }
        }

        /// <summary>Records a created object.</summary>
        public void AddObjectCreated(ObjectId id)
        {
            Created.Add(id);
        }

        /// <summary>Records a deleted object.</summary>
        public void AddObjectDeleted(Locator locator)
        {
            Deleted.Add(locator);
        }
    }
}
