namespace Eco.Internal
{
    using System.Collections;
    using System.Collections.Generic;
    using Borland.Delphi;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.ObjectImplementation;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.UmlRt;

    /// <summary>
    /// The hub of the object front side: the cache, the type system and the services every object
    /// view reaches, and one class policy per class, made on first use. It gives the element views
    /// of cached objects (their locators).
    /// </summary>
    [TUnitName("Eco.Internal.FrontsidePolicy")]
    public class DefaultFrontsidePolicy : IObjectRepresentationProvider
    {
        /// <summary>Qualifier of subscriptions to an object's existence.</summary>
        public static readonly object C_ExistenceQualifier = new object();

        /// <summary>Qualifier of subscriptions to changes of any member of an object.</summary>
        public static readonly object C_PropertyValueChangeQualifier = new object();

        private readonly Dictionary<IClass, ClassFrontsidePolicy> classPolicies = new Dictionary<IClass, ClassFrontsidePolicy>();

        /// <summary>Sets the cache, the type system and the services of the space; each member change in the cache is sent to the object's subscribers.</summary>
        public DefaultFrontsidePolicy(ICache cache, IEcoTypeSystem typeSystem, IEcoServiceProvider serviceProvider)
        {
            Cache = cache;
            TypeSystem = typeSystem;
            ServiceProvider = serviceProvider;
            for (ICache next = cache; next != null; next = (next as UndoCacheWrapper)?.NextCache)
            {
                if (next is CacheImpl cacheImpl)
                {
                    cacheImpl.MemberChanged += (locator, member) => (locator as DefaultFrontsideLocator)?.MemberChanged(member);
                }
            }
        }

        /// <summary>The cache.</summary>
        public ICache Cache { get; }

        /// <summary>The model.</summary>
        public IEcoTypeSystem TypeSystem { get; }

        /// <summary>The services of the space.</summary>
        public IEcoServiceProvider ServiceProvider { get; }

        /// <summary>Makes values, variables and lists for expressions.</summary>
        public IVariableFactoryService VariableFactory => (IVariableFactoryService)ServiceProvider.GetEcoService(typeof(IVariableFactoryService));

        /// <summary>Undo transactions.</summary>
        public IUndoService UndoService => (IUndoService)ServiceProvider.GetEcoService(typeof(IUndoService));

        /// <summary>Evaluates action-language expressions.</summary>
        public IActionLanguageService ActionLanguageService => (IActionLanguageService)ServiceProvider.GetEcoService(typeof(IActionLanguageService));

        /// <summary>Evaluates OCL expressions.</summary>
        public IOclService OclService => (IOclService)ServiceProvider.GetEcoService(typeof(IOclService));

        /// <summary>Tracks what an evaluation reads so its subscriber can be told of changes.</summary>
        public IAutoSubscriptionService AutoSubscriptionService => (IAutoSubscriptionService)ServiceProvider.GetEcoService(typeof(IAutoSubscriptionService));

        /// <summary>Fetches and stores objects; null for a space kept in memory only.</summary>
        public IPersistenceHandler PersistenceHandler { get; set; }

        /// <summary>Computes derived members.</summary>
        public IDerivedMemberManager DerivedMemberManager { get; set; }

        /// <summary>How members are fetched.</summary>
        public FetchStrategy FetchStrategy { get; set; }

        /// <summary>Whether string attributes longer than their model length are refused.</summary>
        public bool EnforceStringLength { get; set; } = true;

        /// <summary>The policy of a class, made on first use.</summary>
        public ClassFrontsidePolicy GetClassPolicy(IClass umlClass)
        {
            if (!classPolicies.TryGetValue(umlClass, out ClassFrontsidePolicy policy))
            {
                policy = new ClassFrontsidePolicy(umlClass, this);
                classPolicies.Add(umlClass, policy);
            }
            return policy;
        }

        /// <summary>The cache's locator behind an object of this space.</summary>
        public Locator LocatorForIObject(IObject obj)
        {
            return obj as Locator ?? (obj as IContent)?.AsIObject() as Locator;
        }

        /// <summary>The objects of a list of locators, as an object list.</summary>
        public IObjectList LocatorCollectionToIObjectList(ICollection locators, IClass elementClass)
        {
            IObjectList result = VariableFactory.CreateUntypedObjectList(false);
            foreach (Locator locator in locators)
            {
                ((IList)result).Add(locator);
            }
            return result;
        }

        /// <summary>Makes a new object of the class.</summary>
        public IObject CreateNewObject(IClass umlClass)
        {
            return GetClassPolicy(umlClass).CreateNewObject();
        }
    }
}
