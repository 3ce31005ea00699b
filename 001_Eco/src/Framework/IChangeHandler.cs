namespace Eco.Framework
{
    using Eco.Cache;
    using Eco.DataRepresentation;
    using Eco.UmlRt;

    /// <summary>Records changes made by other clients so the cache can be brought up to date.</summary>
    public interface IChangeHandler
    {
        /// <summary>The version the recorded changes lead up to.</summary>
        SyncVersion ChangesCurrentTo { get; set; }

        /// <summary>Versions whose changes came from this client and must be ignored.</summary>
        System.Collections.ICollection IgnoreVersions { get; }

        /// <summary>Marks a version as this client's own.</summary>
        void IgnoreVersion(SyncVersion version);

        /// <summary>Records that everything may have changed.</summary>
        void AddAllChanged();

        /// <summary>Records a changed member.</summary>
        void AddMemberChanged(Locator locator, IStructuralFeature member);

        /// <summary>Records a created object.</summary>
        void AddObjectCreated(ObjectId id);

        /// <summary>Records a deleted object.</summary>
        void AddObjectDeleted(Locator locator);
    }
}
