namespace Eco.Framework
{
    using System;
    using System.Collections;
    using Eco.Cache;
    using Eco.DataRepresentation;
    using Eco.UmlRt;

    /// <summary>Applies fetched data blocks to the cache.</summary>
    public interface IFetchHandler
    {
        /// <summary>Applies a data block.</summary>
        void ApplyDataBlock(Datablock datablock);
    }

    /// <summary>Computes derived members.</summary>
    public interface IDerivedMemberManager
    {
        /// <summary>The value of a derived member of an object.</summary>
        object GetMemberValue(Eco.ObjectRepresentation.IProperty member);
    }

    /// <summary>Gives the element views of cached objects.</summary>
    public interface IObjectRepresentationProvider
    {
        /// <summary>The cache locator of an object.</summary>
        Locator LocatorForIObject(Eco.ObjectRepresentation.IObject obj);
    }

    /// <summary>Fetches and stores objects of the cache.</summary>
    public interface IPersistenceHandler
    {
        /// <summary>Fetches the objects and the listed members (indexes in AllStructuralFeatures).</summary>
        void Fetch(Locator[] locators, int[] members, FetchStrategy fetchStrategy);

        /// <summary>Fetches the objects linked to the given ones through the end.</summary>
        Locator[] FetchLinksWithObjects(Locator[] objects, IAssociationEnd assocEnd);
    }

    /// <summary>Notified with a set of objects.</summary>
    public delegate void LocatorArrayEventHandler(object sender, LocatorCollectionEventArgs e);

    /// <summary>A set of objects.</summary>
    public class LocatorCollectionEventArgs : EventArgs
    {
        /// <summary>Sets the objects.</summary>
        public LocatorCollectionEventArgs(ICollection locators)
        {
            Locators = locators;
        }

        /// <summary>The objects.</summary>
        public ICollection Locators { get; }
    }
}
