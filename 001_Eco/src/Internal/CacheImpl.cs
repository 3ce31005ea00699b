namespace Eco.Internal
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Borland.Delphi;
    using Eco.Cache;
    using Eco.DataRepresentation;
    using Eco.Internal.CoreGate;
    using Eco.UmlRt;

    /// <summary>
    /// The object cache: one contents array per object, laid out by the class policies, and the
    /// index from object ids to locators. Member changes are reported through
    /// <see cref="MemberChanging"/> and <see cref="MemberChanged"/>.
    /// </summary>
    [TUnitName("Eco.Internal.BoldSystem")]
    public class CacheImpl : ICache
    {
        private readonly Dictionary<IClass, ClassCachePolicy> classPolicies = new Dictionary<IClass, ClassCachePolicy>();
        private readonly TBoldLocatorDictionary locators = new TBoldLocatorDictionary();
        private readonly Func<IClass, IDefaultCacheLocatorInternal> createLocator;
        private readonly IEcoTypeSystem typeSystem;

        /// <summary>Lays out every class of the model; locators of new objects come from the given function.</summary>
        public CacheImpl(IEcoTypeSystem typeSystem, IEnumerable classes, Func<IClass, IDefaultCacheLocatorInternal> createLocator)
        {
            this.typeSystem = typeSystem;
            this.createLocator = createLocator;
            foreach (IClass umlClass in classes)
            {
                classPolicies[umlClass] = new ClassCachePolicy(this, umlClass);
            }
            foreach (ClassCachePolicy policy in classPolicies.Values)
            {
                policy.Pass2();
            }
        }

        /// <summary>Raised before a member of an object changes.</summary>
        public event Action<Locator, IStructuralFeature> MemberChanging;

        /// <summary>Raised after a member of an object changed.</summary>
        public event Action<Locator, IStructuralFeature> MemberChanged;

        /// <summary>Whether the objects are kept in storage.</summary>
        public bool Persistent { get; set; }

        /// <summary>Always in use.</summary>
        public bool IsActive => true;

        /// <summary>Objects being deleted.</summary>
        public IList DeleteStack { get; } = new ArrayList();

        /// <summary>The policy of a class.</summary>
        public ClassCachePolicy GetClassPolicy(IClass umlClass) => classPolicies[umlClass];

        /// <summary>The policy of a member.</summary>
        public MemberCachePolicy GetMemberPolicy(IStructuralFeature feature)
        {
            return GetClassPolicy((IClass)feature.Owner).GetMemberPolicy(feature.IndexInAllStructuralFeatures);
        }

        /// <summary>The contents of an object.</summary>
        public object[] GetObjectContents(IDefaultCacheLocatorInternal locator) => locator.Contents;

        internal void OnMemberChanging(Locator locator, IStructuralFeature member) => MemberChanging?.Invoke(locator, member);

        internal void OnMemberChanged(Locator locator, IStructuralFeature member) => MemberChanged?.Invoke(locator, member);

        private MemberCachePolicy Policy(Locator locator, IStructuralFeature member)
        {
            return GetClassPolicy(locator.get_UMLClass()).GetMemberPolicy(member);
        }

        private static IDefaultCacheLocatorInternal Internal(Locator locator) => (IDefaultCacheLocatorInternal)locator;

        /// <summary>Makes a new object with an id that is not yet stored; the object and its members count as modified.</summary>
        public Locator CreateNewObject(IClass umlClass)
        {
            IDefaultCacheLocatorInternal locator = createLocator(umlClass);
            locator.Contents = GetClassPolicy(umlClass).CreateContents();
            locator.ObjectId = new DefaultId(Guid.NewGuid(), umlClass.InternalIndex);
            byte[] flags = (byte[])locator.Contents[ClassCachePolicy.FlagsIndex];
            for (int i = 0; i < flags.Length; i++)
            {
                // A new object and all its members still have to be written.
                flags[i] = (byte)PersistenceState.Modified;
            }
            locators.Add(locator);
            return (Locator)locator;
        }

        /// <summary>Drops an object from the cache; its contents stay, so it still reads as deleted and an undo can bring it back.</summary>
        public void DestroyObject(Locator locator)
        {
            locators.Remove(Internal(locator));
        }

        /// <summary>The objects in the cache.</summary>
        public ICollection AllLocators => locators.GetLocators();

        /// <summary>Whether the object is in the cache.</summary>
        public bool Contains(Locator locator) => locator != null && locators.ContainsInstance(Internal(locator));

        /// <summary>The class of an object.</summary>
        public IClass GetUmlClass(Locator locator) => locator.get_UMLClass();

        /// <summary>The id of an object.</summary>
        public ObjectId GetIdByLocator(Locator locator) => Internal(locator).ObjectId;

        /// <summary>The object with the id, or null.</summary>
        public Locator GetLocatorById(ObjectId id) => (Locator)locators[id];

        /// <summary>The object with the id; an unknown one is made with contents still to be fetched.</summary>
        public Locator GetEnsuredLocatorById(ObjectId id)
        {
            Locator result = GetLocatorById(id);
            if (result == null)
            {
                IClass umlClass = (IClass)((Eco.UmlRt.Impl.EcoTypeSystem)typeSystem).TopSortedClasses[id.ClassId];
                IDefaultCacheLocatorInternal locator = createLocator(umlClass);
                locator.Contents = GetClassPolicy(umlClass).CreateContents();
                locator.ObjectId = id;
                byte[] flags = (byte[])locator.Contents[ClassCachePolicy.FlagsIndex];
                for (int i = 0; i < flags.Length; i++)
                {
                    // Known by id only: the object and its members are still to be fetched.
                    flags[i] = (byte)PersistenceState.Absent;
                }
                locators.Add(locator);
                result = (Locator)locator;
            }
            return result;
        }

        /// <summary>Whether the object is kept in storage (new objects too, before their first save).</summary>
        public bool IsPersistent(Locator locator) => Persistent;

        /// <summary>Existence state of an object.</summary>
        public Eco.Cache.ExistenceState GetExistenceState(Locator locator) => (Eco.Cache.ExistenceState)Internal(locator).Contents[ClassCachePolicy.ExistenceIndex];

        /// <summary>Sets the existence state of an object; a dropped object made to exist again (by an undo) is held again.</summary>
        public void SetExistenceState(Locator locator, Eco.Cache.ExistenceState state)
        {
            Internal(locator).Contents[ClassCachePolicy.ExistenceIndex] = state;
            if (state == Eco.Cache.ExistenceState.ActuallyExists && !Contains(locator))
            {
                locators.Add(Internal(locator));
            }
        }

        /// <summary>Persistence state of an object.</summary>
        public PersistenceState GetPersistenceState(Locator locator) => (PersistenceState)(ObjectFlags(locator)[0] & Units.BoldSystem.bmmPersistenceState);

        /// <summary>Sets the persistence state of an object.</summary>
        public void SetPersistenceState(Locator locator, PersistenceState state)
        {
            byte[] flags = ObjectFlags(locator);
            flags[0] = (byte)((flags[0] & ~Units.BoldSystem.bmmPersistenceState) | (int)state);
        }

        private static byte[] ObjectFlags(Locator locator) => (byte[])Internal(locator).Contents[ClassCachePolicy.FlagsIndex];

        /// <summary>Persistence state of a member.</summary>
        public PersistenceState GetMemberPersistenceState(Locator locator, IStructuralFeature member)
        {
            return Policy(locator, member).GetPersistenceState(Internal(locator).Contents);
        }

        /// <summary>Persistence state of a member.</summary>
        public PersistenceState GetMemberPersistenceState(IDefaultCacheLocatorInternal locator, IStructuralFeature member) => GetMemberPersistenceState((Locator)locator, member);

        /// <summary>Sets the persistence state of a member.</summary>
        public void SetMemberPersistenceState(Locator locator, IStructuralFeature member, PersistenceState state)
        {
            MemberCachePolicy policy = Policy(locator, member);
            object[] contents = Internal(locator).Contents;
            policy.SetFlags(contents, policy.UpdatePersistenceStateFlags(policy.GetFlags(contents), state));
            if (state == PersistenceState.Current)
            {
                policy.ClearOldValue(contents);
            }
        }

        /// <summary>Current value of a member (a live list view for a multi-valued end).</summary>
        public object GetCurrentValue(Locator locator, IStructuralFeature member) => Policy(locator, member).GetCurrentValue(Internal(locator));

        /// <summary>Sets the current value of a member.</summary>
        public void SetCurrentValue(Locator locator, IStructuralFeature member, object value) => Policy(locator, member).SetCurrentValue(Internal(locator), value);

        /// <summary>Value of a member as last fetched.</summary>
        public object GetFetchedValue(Locator locator, IStructuralFeature member) => Policy(locator, member).GetFetchedValue(Internal(locator));

        /// <summary>Sets the value as fetched; an unchanged member takes it as its current value too.</summary>
        public void SetFetchedValue(Locator locator, IStructuralFeature member, object value)
        {
            MemberCachePolicy policy = Policy(locator, member);
            if (policy.GetPersistenceState(Internal(locator).Contents) == PersistenceState.Modified)
            {
                policy.SetFetchedValue(Internal(locator), value);
            }
            else
            {
                policy.SetCurrentAndFetchedValue(value, Internal(locator));
                SetMemberPersistenceState(locator, member, PersistenceState.Current);
            }
        }

        /// <summary>Current order number of a link.</summary>
        public int GetCurrentOrderNo(Locator locator, IStructuralFeature member) => Policy(locator, member).GetOrderNo(Internal(locator));

        /// <summary>Sets the current order number of a link.</summary>
        public void SetCurrentOrderNo(Locator locator, IStructuralFeature member, int orderNo)
        {
            ((TBoldAbstractObjectReferenceController)Policy(locator, member)).SetOrderNo_cache(orderNo, Internal(locator));
        }

        /// <summary>Order number of a link as last fetched.</summary>
        public int GetFetchedOrderNo(Locator locator, IStructuralFeature member) => Policy(locator, member).GetFetchedOrderNo(Internal(locator));

        /// <summary>Timestamp of an object.</summary>
        public int GetTimestamp(Locator locator) => (int)Internal(locator).Contents[ClassCachePolicy.TimestampIndex];

        /// <summary>Sets the timestamp of an object.</summary>
        public void SetTimestamp(Locator locator, int timestamp) => Internal(locator).Contents[ClassCachePolicy.TimestampIndex] = timestamp;

        /// <summary>Gives objects saved under new ids those ids.</summary>
        public void ApplyTranslationList(IdTranslationList translationList)
        {
            foreach (KeyValuePair<ObjectId, ObjectId> pair in translationList.Translations)
            {
                IDefaultCacheLocatorInternal locator = locators[pair.Key];
                if (locator != null)
                {
                    locators.UpdateID(locator, pair.Value, false);
                }
            }
        }
    }
}
