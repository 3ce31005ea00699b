namespace Eco.Services
{
    using Eco.Cache;
    using Eco.Framework;

    /// <summary>The OCL service of a space, with the services it evaluates against.</summary>
    public interface IDefaultOclService
    {
        /// <summary>Makes variables and constants.</summary>
        IVariableFactoryService get_VariableFactory();

        /// <summary>Sets the variable factory.</summary>
        void set_VariableFactory(IVariableFactoryService value);

        /// <summary>Makes objects.</summary>
        IObjectFactoryService get_ObjectFactory();

        /// <summary>Sets the object factory.</summary>
        void set_ObjectFactory(IObjectFactoryService value);

        /// <summary>External ids of objects.</summary>
        IExternalIdService get_ExternalIdService();

        /// <summary>Sets the external id service.</summary>
        void set_ExternalIdService(IExternalIdService value);

        /// <summary>The lists of objects of a class.</summary>
        IExtentService get_ExtentService();

        /// <summary>Sets the extent service.</summary>
        void set_ExtentService(IExtentService value);

        /// <summary>The persistence of the space.</summary>
        IPersistenceService get_PersistenceService();

        /// <summary>Sets the persistence service.</summary>
        void set_PersistenceService(IPersistenceService value);

        /// <summary>Versions of objects.</summary>
        IVersionService get_VersionService();

        /// <summary>Sets the version service.</summary>
        void set_VersionService(IVersionService value);

        /// <summary>Subscription to what an evaluation reads.</summary>
        IAutoSubscriptionService get_AutoSubscriptionService();

        /// <summary>Sets the subscription service.</summary>
        void set_AutoSubscriptionService(IAutoSubscriptionService value);

        /// <summary>Undo transactions.</summary>
        IUndoService get_UndoService();

        /// <summary>Sets the undo service.</summary>
        void set_UndoService(IUndoService value);

        /// <summary>The cache of the space.</summary>
        ICache get_Cache();

        /// <summary>Sets the cache.</summary>
        void set_Cache(ICache value);

        /// <summary>The element views of cached objects.</summary>
        IObjectRepresentationProvider get_ObjectRepresentationProvider();

        /// <summary>Sets the object representation provider.</summary>
        void set_ObjectRepresentationProvider(IObjectRepresentationProvider value);

        /// <summary>The OCL service itself.</summary>
        IOclService get_OclService();
    }
}
