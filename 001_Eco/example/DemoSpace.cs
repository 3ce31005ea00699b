namespace Eco.Example
{
    using System;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.ObjectImplementation;
    using Eco.ObjectRepresentation;
    using Eco.Persistence;
    using Eco.Services;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;

    /// <summary>An object space of the Shop model put together from the framework's parts, stored through a mapper.</summary>
    public sealed class DemoSpace
    {
        /// <summary>Makes the cache, the front side, undo, OCL, the action language and persistence over the mapper.</summary>
        public DemoSpace(EcoTypeSystem model, IPersistenceMapper mapper)
        {
            Model = model;
            var services = new EcoServiceProvider();
            var subscriptions = new AutoSubscriptionServiceImpl();
            var variables = new VariableFactoryServiceImpl(model);
            services.RegisterEcoService(typeof(IAutoSubscriptionService), subscriptions);
            services.RegisterEcoService(typeof(IVariableFactoryService), variables);
            var factory = new DefaultLocatorFactoryImpl();
            Cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator) { Persistent = true };
            Undo = new UndoImpl(model);
            Undo.set_Cache(Cache);
            Frontside = new DefaultFrontsidePolicy(Undo.get_UndoableCache(), model, services);
            factory.Owner = Frontside;
            Undo.set_ObjectRepresentationProvider(Frontside);
            Undo.Activate();
            Ocl = new TBoldOclService(model);
            Ocl.set_AutoSubscriptionService(subscriptions);
            Ocl.set_VariableFactory(variables);
            Ocl.set_UndoService(Undo.get_UndoService());
            Ocl.set_ExtentService(new ExtentServiceImpl(Cache));
            Action = new TBoldActionService(model, Ocl);
            Frontside.DerivedMemberManager = new OclDerivedMemberManager(Ocl);
            Persistence = new TBoldSystemPersistenceHandler(model)
            {
                Cache = Cache,
                PersistenceMapper = mapper,
                FetchHandler = new TBoldFetchedBlockHandler { Cache = Cache },
                OptimisticLockHandler = new TBoldOptimisticLockHandler { Cache = Cache },
                ChangeHandler = new ChangeHandlerImpl(Cache),
            };
            Frontside.PersistenceHandler = Persistence;
            Ocl.set_PersistenceService(new PersistenceServiceImpl(Persistence, Frontside));
            Query = new TBoldOclPsService(model, Ocl);
            services.RegisterEcoService(typeof(IOclService), Ocl);
            services.RegisterEcoService(typeof(IActionLanguageService), Action);
            services.RegisterEcoService(typeof(IUndoService), Undo.get_UndoService());
        }

        /// <summary>The model.</summary>
        public EcoTypeSystem Model { get; }

        /// <summary>The cache.</summary>
        public CacheImpl Cache { get; }

        /// <summary>The front side.</summary>
        public DefaultFrontsidePolicy Frontside { get; }

        /// <summary>Undo.</summary>
        public UndoImpl Undo { get; }

        /// <summary>OCL.</summary>
        public TBoldOclService Ocl { get; }

        /// <summary>The action language.</summary>
        public TBoldActionService Action { get; }

        /// <summary>Queries the store by OCL conditions.</summary>
        public TBoldOclPsService Query { get; }

        /// <summary>Persistence.</summary>
        public TBoldSystemPersistenceHandler Persistence { get; }

        /// <summary>The model of the Shop space.</summary>
        public static EcoTypeSystem LoadModel()
        {
            return (EcoTypeSystem)new TypeSystemServiceImpl(typeof(ShopSpace)).get_TypeSystem();
        }

        /// <summary>A new object of the class of the type.</summary>
        public IObjectInstance New(Type type)
        {
            Locator locator = Frontside.Cache.CreateNewObject((IClass)Model.GetClassifierByType(type));
            ((IContent)locator).LoopbackValid();
            return (IObjectInstance)locator;
        }

        /// <summary>The object of this space with the id.</summary>
        public IObjectInstance Object(Eco.DataRepresentation.ObjectId id)
        {
            return (IObjectInstance)Cache.GetEnsuredLocatorById(id);
        }

        /// <summary>The stored id of an object of this space.</summary>
        public Eco.DataRepresentation.ObjectId IdOf(IObjectInstance obj)
        {
            return Cache.GetIdByLocator((Locator)obj);
        }
    }
}
